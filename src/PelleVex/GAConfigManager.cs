/*
 * Loads text configuration tables delivered in asset bundles and serves their content. Load starts
 * a DownloadManager download for each ConfigLib member whose numeric value is a key in the given
 * asset map. On the first completion, LoadFinish reads every recorded downloader's TextAsset into
 * _configValue, unloads the text downloader, clears the set and calls the finish action.
 * LoadCurConfig and LoadCurFinish do the same for an arbitrary uint-keyed set, storing into a
 * separate dictionary. Get and GetCur return a table's raw text, and Parse and ParseCur split it
 * into non-empty lines without the header. Lookups made before loading finishes throw
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PelleVex
{
    // 资源加载管理器
    public class GAConfigManager
    {
        private static GAConfigManager _instance = null;

        private GAConfigManager()
        {
        }

        /// <summary>
        /// Each member's value is the key it is looked up by in the asset map passed to Load, and
        /// its name is the asset name read from the bundle in LoadFinish. Several room_ members
        /// share one value.
        /// </summary>
        public enum ConfigLib : uint
        {
            text = 100000002,
            uilist = 100000003,
            music = 100000004,
            shareiconlist = 100000006,
            headiconlist = 100000007,
            area = 100000008,
            texturelist = 100000009,
            cz_net_type = 100000010,
            cz_card = 100000011,
            head_portrait = 100000018,
            game_list = 100000020,
            roomtype_list = 100000022,
            spsvr_kval = 100000026,
            FriendRoom = 100000028,
            GPS_crl = 100000029,
            pokerlist = 100000030,
            repair = 100000031,
            // The game list's game_csv: the room config in the game's own list (its 1xx000017 entry).
            room_ysmj = 101000017,
            room_mcmj = 101000017,
            room_tdhmj = 101000017,
            room_ddz = 103000017,
            room_jzdfour = 113000017,
            room_jzdfive = 110000017,
            room_wangsan = 115000017,
            room_dwkp = 108000017,
        }

        /// <summary>
        /// The per-game enums follow the same layout under their own prefix, and their room entries
        /// carry the same values as the matching ConfigLib room_ members, for example room_dwkp =
        /// 108000017 in both.
        /// </summary>
        public enum AnimalrunConfigLib : uint
        {
            uilist = 108000003,
            music = 108000004,
            scenelist = 108000005,
            room_dwkp = 108000017,
            Data = 108000030,
        }

        public enum DdzBarConfigLib : uint
        {
            uilist = 103000003,
            music = 103000004,
            scenelist = 103000005,
            room_ddz = 103000017,
            interesting = 103000019,
        }

        public enum FourJzdConfigLib : uint
        {
            uilist = 113000003,
            music = 113000004,
            scenelist = 113000005,
            room_jzd = 113000017,
            interesting = 113000019,
        }

        public enum HZmjConfigLib : uint
        {
            uilist = 106000003,
            music = 106000004,
            scenelist = 106000005,
            model = 106000006,
            action = 106000016,
            room_hhmj = 106000017,
            interesting = 106000019,
        }

        public enum HhdzBarConfigLib : uint
        {
            uilist = 109000003,
            music = 109000004,
            scenelist = 109000005,
            doubleval = 109000005,
            room_hhdz = 109000017,
        }
        public enum JzdBarConfigLib : uint
        {
            uilist = 105000003,
            music = 105000004,
            scenelist = 105000005,
            room_jzd = 105000017,
            interesting = 105000019,
        }

        public enum JzdFiveBarConfigLib : uint
        {
            uilist = 110000003,
            music = 110000004,
            scenelist = 110000005,
            room_jzd = 110000017,
            interesting = 110000019,
        }

        public enum MahjongConfigLib : uint
        {
            uilist = 101000003,
            music = 101000004,
            scenelist = 101000005,
            model = 101000006,
            action = 101000016,
            room_hhmj = 101000017,
            interesting = 101000019,
        }

        public enum MengCunMahjongConfigLib : uint
        {
            uilist = 112000003,
            music = 112000004,
            scenelist = 112000005,
            model = 112000006,
            action = 112000016,
            room_hhmj = 112000017,
            interesting = 112000019,
        }

        public enum TuiDaoHuMahjongConfigLib : uint
        {
            uilist = 114000003,
            music = 114000004,
            scenelist = 114000005,
            model = 114000006,
            action = 114000016,
            room_hhmj = 114000017,
            interesting = 114000019,
        }

        public enum YanShanMahjongConfigLib : uint
        {
			uilist = 111000003,
			music = 111000004,
			scenelist = 111000005,
			model = 111000006,
			action = 111000016,
			room_hhmj = 111000017,
			interesting = 111000019,
        }

        public enum YsWangSanConfigLib : uint
        {
            uilist = 115000003,
            music = 115000004,
            scenelist = 115000005,
            model = 115000006,
            action = 115000016,
            room_hhmj = 115000017,
            interesting = 115000019,
        }
        
        /// <summary>
        /// The instance is created lazily on first access; the private constructor makes this
        /// property the only way to get one.
        /// </summary>
        public static GAConfigManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAConfigManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Holds the raw table text for each ConfigLib member; LoadFinish fills it, and Get and
        /// ParseText read it.
        /// </summary>
        private Dictionary<ConfigLib, string> _configValue;

        /// <summary>
        /// Downloads recorded by Load. LoadFinish empties this set, which is also what makes later
        /// LoadFinish calls return early.
        /// </summary>
        private Dictionary<ConfigLib, Downloader<TextAsset>> _configLoader;

        private System.Action _allFinish;

        public void Load(Dictionary<uint, GAAssetsManager.Asset> assets, System.Action allFinish)
        {
            // Both dictionaries are replaced, so a second Load discards the text from the previous
            // one.
            _configValue = new Dictionary<ConfigLib, string>();
            _configLoader = new Dictionary<ConfigLib, Downloader<TextAsset>>();
            _allFinish = allFinish;

            // Loading needs more than one asset. A null map, or one with at most one entry, starts
            // nothing, and allFinish is then never called.
            if (assets != null && assets.Count > 1)
            {
                foreach (ConfigLib en in System.Enum.GetValues(typeof(ConfigLib)))
                {
                    if (assets.ContainsKey((uint)en))
                    {
                        GAAssetsManager.Asset asset = assets[(uint)en];
                        // The member's numeric value, as a string, is the download name.
                        // LoadFinish receives that name but reads from every recorded downloader
                        // regardless.
                        Downloader<TextAsset>downloader = DownloadManager.instance.DownLoadAndCache<TextAsset>(DownloadManager.Pipe.P5, ((uint)en).ToString(), asset.url, asset.version, LoadFinish);
                        _configLoader.Add(en, downloader);
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs as the DownloadManager completion callback. The first call loads each member's
        /// TextAsset, by its enum name, from the matching downloader's assetBundle; later
        /// completions then find _configLoader empty and return.
        /// </summary>
        void LoadFinish(string name)
        {
            if (_configLoader.Count == 0)
            {
                return;
            }
            foreach (ConfigLib en in System.Enum.GetValues(typeof(ConfigLib)))
            {
                if (_configLoader.ContainsKey(en))
                {
                    TextAsset textAsset = _configLoader[en].assetBundle.LoadAsset(en.ToString()) as TextAsset;
                    //文本数据内容;
                    string text = textAsset.text;
                    //存入配置文件;
                    _configValue.Add(en, text);
                }
            }

            // Only the text downloader is unloaded, with true passed to Unload; the others are
            // dropped from the dictionary without it.
            _configLoader[ConfigLib.text].Unload(true);
            _configLoader.Clear();

            if(_allFinish != null)
            {
                _allFinish();
            }
        }

        /// <summary>
        /// 读取配置文件通用方法;
        /// </summary>
        public string Get(ConfigLib config)
        {
            return _configValue[config];
        }

        /// <summary>
        /// Each parse assigns a new list here and returns it, so lists returned earlier are not
        /// changed by later calls.
        /// </summary>
        private List<string> _content;
        
        /// <summary>
        /// _bIsZip is initialised false and is not assigned anywhere in this class, so Parse goes
        /// through ParseText.
        /// </summary>
        public List<string> Parse(ConfigLib config)
        {
            if (_bIsZip)
            {
                ParseZip(config);
            }
            else
            {
                ParseText(config);
            }
            return _content;
        }

        private void ParseText(ConfigLib config)
        {
            // Splits on '\n' only and drops empty lines, then removes the first line as a header.
            // For example, "id,name\n1,a\n\n2,b" gives ["1,a", "2,b"]. A '\r' before a '\n' stays
            // at the end of its line, and an empty table leaves no element 0, so the indexer
            // throws.
            _content = new List<string>(_configValue[config].Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            _content.Remove(_content[0]);
        }

        private static bool _bIsZip = false;

        private bool ParseZip(ConfigLib config)
        {
            return true;
        }

        private Dictionary<uint, string> _curConfigValue;

        private Dictionary<uint, Downloader<TextAsset>> _curConfigLoader;

        private List<string> _curConfigNameList;

        private System.Action _curAllFinish;

        /// <summary>
        /// Unlike Load, keys are taken as given and not filtered through ConfigLib. A null map
        /// returns without calling allFinish, and an empty map calls it at once.
        /// </summary>
        public void LoadCurConfig(Dictionary<uint, GAAssetsManager.Asset> assets, System.Action allFinish)
        {
            _curConfigValue = new Dictionary<uint, string>();
            _curConfigLoader = new Dictionary<uint, Downloader<TextAsset>>();
            _curConfigNameList = new List<string>();
            _curAllFinish = allFinish;

            if (assets == null) return;
            if (assets.Count > 0)
            {
                foreach (KeyValuePair<uint, GAAssetsManager.Asset> asset in assets)
                {
                    GAAssetsManager.Asset a = asset.Value;
                    // The key's decimal string is the download name; LoadCurFinish parses it back
                    // to find the downloader.
                    Downloader<TextAsset> downloader = DownloadManager.instance.DownLoadAndCache<TextAsset>(DownloadManager.Pipe.P5, asset.Key.ToString(), a.url, a.version, LoadCurFinish);
                    _curConfigLoader.Add(asset.Key, downloader);
                }
            }
            else
            {
                if (_curAllFinish != null)
                {
                    _curAllFinish();
                }
            }
        }

        /// <summary>
        /// Reads a TextAsset for every recorded key, named by that key, from the bundle of the
        /// downloader whose key was passed in. It then unloads that downloader and clears the set;
        /// if parsing fails, temp stays 0. Any exception, such as a missing key or an asset that is
        /// not found, is swallowed and the finish action is skipped. Later completions find the set
        /// empty, so their lookup by temp throws into the catch, and the finish action runs at most
        /// once per LoadCurConfig.
        /// </summary>
        void LoadCurFinish(string key)
        {
            uint temp = 0;
            uint.TryParse(key,out temp);
            try
            {
                foreach (uint en in _curConfigLoader.Keys)
                {
                    TextAsset textAsset = _curConfigLoader[temp].assetBundle.LoadAsset(en.ToString()) as TextAsset;
                    //文本数据内容;
                    string text = textAsset.text;
                    //存入配置文件;
                    _curConfigValue.Add(en, text);
                }

                _curConfigLoader[temp].Unload(true);
                _curConfigLoader.Clear();

                if (_curAllFinish != null)
                {
                    _curAllFinish();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a key that LoadCurFinish did not store.
        /// </summary>
        public string GetCur(uint key)
        {
            return _curConfigValue[key];
        }

        /// <summary>
        /// Applies the same line split and header removal as ParseText, but to tables from
        /// LoadCurConfig.
        /// </summary>
        public List<string> ParseCur(uint key)
        {
            _content = new List<string>(_curConfigValue[key].Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            _content.Remove(_content[0]);
            return _content;
        }

    }
}
