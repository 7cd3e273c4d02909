/*
 * Runs the client's startup asset pipeline and, separately, the resource update for the current
 * game. Loading waits for the loading view, DownLoadConfig fetches the server configlist, and
 * LoadFinish splits it into server entries, version flags and a dictionary that GAConfigManager
 * loads before ConfigAllFinish. ConfigAllFinish queues update entries from several resource
 * managers in _updateList, which is downloaded one entry at a time from its head. The LoadNext
 * chain then loads patches, textures, icons, UI and audio, checks the version and sends login.
 * CheckUpdateList, LoadCurConfig, CurConfigAllFinish and StartUpdate reuse _updateList and
 * _updateCount for the current game's configlist.
 */
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using System;
using System.Collections.Generic;

using UnityEngine;

using XLua;

namespace PelleVex
{
    public class GAAssetsManager
    {
        /// <summary>
        /// One row of a configlist. ID comes from column 0, name from column 1, url from column 2
        /// and version from column 3. The attribute exposes the struct to Lua through XLua.
        /// </summary>
        [LuaCallCSharp]
        public struct Asset
        {
            public uint ID;
            public string url;
            public int version;
            public string name;
            public string size;
        }

        /// <summary>
        /// Backing field for Instance, created on first access. The constructor is public, so other
        /// instances can still be made.
        /// </summary>
        private static GAAssetsManager _instance;
        public GAAssetsManager()
        {
            this._updateList = new List<GAUpdateAsset>();
            this._SvrConfig = new Dictionary<uint, Asset>();
        }

        /// <summary>
        /// Shared by the startup configlist download and the per-game one. Each finish callback
        /// reads the text and then unloads it.
        /// </summary>
        private Downloader<TextAsset> _configDownLoader;

        /// <summary>
        /// Replaced by a new dictionary in every DownLoadConfig, so GetUIAsset needs DownLoadConfig
        /// to have run first.
        /// </summary>
        private Dictionary<GAUILib, UIAsset> _uiAssets;

        private int _count;

        private int _total;

        private int _finished;

        private GameObjectDownloader downLoader;

        /// <summary>
        /// Set only in Loading. DownLoadConfig, LoadFinish, the progress handlers and OnLogin all
        /// dereference its ViewComponent, so Loading must come first.
        /// </summary>
        private GALoadingMediator _loading;

        private NguiDownloader _curNguiLoader;

        /// <summary>
        /// Queue of pending downloads. Only index 0 is being downloaded, and each completion
        /// callback removes it before starting the next one.
        /// </summary>
        private List<GAUpdateAsset> _updateList;

        /// <summary>
        /// Queue length taken when a batch starts. Progress is measured as this value minus the
        /// entries still in _updateList.
        /// </summary>
        private int _updateCount;

        /// <summary>
        /// Set by LoadFinish when the first or second version segment differs from the client's.
        /// GetVersionUpdate also sets it.
        /// </summary>
        private bool _forceUpdate;

        /// <summary>
        /// Set by LoadFinish when only the third version segment differs.
        /// </summary>
        private bool _notifyUpdate;

        /// <summary>
        /// True when the version of the 100100000 row is 2. It takes priority over both update
        /// flags.
        /// </summary>
        private bool _isMaintain;

        /// <summary>
        /// The 100100000 row, kept only when a force or notify update was detected. Otherwise it
        /// stays default.
        /// </summary>
        private Asset _updateAsset;

        /// <summary>
        /// Sentinel string that InitDownloadFile returns instead of a size when the URL or the size
        /// lookup fails.
        /// </summary>
        private const string EXCEPTION_STR = "exception";

        /// <summary>
        /// Holds the rows with ID above 100100000, keyed by ID and with their URL unchanged. It is
        /// cleared on each LoadFinish.
        /// </summary>
        private Dictionary<uint, Asset> _SvrConfig;

        /// <summary>
        /// Receives whether anything was queued and the summed size of the queued entries.
        /// </summary>
        private Action<bool, int> _updateCheckFinish;

        private Action _updateFinish;

        private Action _curUpdateCallback;

        /// <summary>
        /// Folder segment used in the per-game configlist path and in its asset URLs. Several game
        /// IDs map to one shared name.
        /// </summary>
        private string _curGameName;

        public bool forceUpdate
        {
            get
            {
                return this._forceUpdate;
            }
            set
            {
                this._forceUpdate = value;
            }
        }

        public bool notifyUpdate
        {
            get
            {
                return this._notifyUpdate;
            }
            set
            {
                this._notifyUpdate = value;
            }
        }

        public Dictionary<uint, Asset> SvrConfig
        {
            get
            {
                return this._SvrConfig;
            }
        }

        /// <summary>
        /// Created lazily on first access. No locking is done, so first use is expected from one
        /// thread.
        /// </summary>
        public static GAAssetsManager Instance
        {
            [LuaCallCSharp]
            get
            {
                if (_instance == null)
                {
                    _instance = new GAAssetsManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Clears the version flags so that a repeated run starts without them. It also
        /// unsubscribes itself from the view's init event so that one Loading call triggers it
        /// once.
        /// </summary>
        [LuaCallCSharp]
        public void DownLoadConfig()
        {
            _forceUpdate = false;
            _notifyUpdate = false;
            _isMaintain = false;
            _updateAsset = default(Asset);

            _loading.ViewComponent.initFinishVar -= DownLoadConfig;
            _loading.ViewComponent.Nothing();
            // New dictionary for every config pass. InitUIAsset then adds to it and throws on a
            // duplicate ID.
            _uiAssets = new Dictionary<GAUILib, UIAsset>();

            string name = "configlist";
            string path = GAEntry.getConfigServer + "/config/configlist";
            // Only starts the download. LoadFinish continues the pipeline when the text arrives.
            _configDownLoader = DownloadManager.instance.DownLoadAndCache<TextAsset>(
                DownloadManager.Pipe.P0, name, path, 1, LoadFinish);

            // Removing before adding keeps ConfigListProgress registered once even if
            // DownLoadConfig runs again.
            Main.updateEvent -= ConfigListProgress;
            Main.updateEvent += ConfigListProgress;
        }

        /// <summary>
        /// Called each frame while the configlist downloads, and maps the download fraction onto
        /// the first 20% of the loading bar. Fractions below 0.1 are not shown, so 0.05 leaves the
        /// bar unchanged and 0.5 becomes 0.1. The try/catch drops any exception, such as a null
        /// view, so the frame loop continues.
        /// </summary>
        private void ConfigListProgress()
        {
            try
            {
                if (_configDownLoader.ProgressFloat() < 0.1f)
                {
                    return;
                }

                if (_loading == null)
                {
                    return;
                }

                if (_loading.ViewComponent == null)
                {
                    return;
                }

                _loading.ViewComponent.SetProgressValue(_configDownLoader.ProgressFloat() * 0.2f);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the client's version under the same key that LoadFinish reads back, built from
        /// the type name plus "version".
        /// </summary>
        public void SaveLastVersion()
        {
            PlayerPrefs.SetString(this.ToString() + "version", GAEntry.instance.VERSION_ID);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Parses the startup configlist. The first line is treated as a header and dropped, and
        /// each remaining row is comma-split. The row ID picks the branch: IDs above 100100000 go
        /// to _SvrConfig, 100100000 sets the version flags, 100000001 may queue a download, and all
        /// others go to the GAConfigManager dictionary. An empty text makes list[0] throw. A row
        /// with fewer than four columns, or a duplicate ID, throws before any config is loaded.
        /// </summary>
        private void LoadFinish(string name)
        {
            // The download has finished, so per-frame progress stops and the bar is set to its 20%
            // mark.
            Main.updateEvent -= ConfigListProgress;
            _loading.ViewComponent.SetProgressValue(0.2f);

            string context = _configDownLoader.Get().text;
            _configDownLoader.Unload(true);

            List<string> list = new List<string>(context.Split(new char[] { '\n' },
                System.StringSplitOptions.RemoveEmptyEntries));
            // Remove takes the first item equal to list[0], which is the first line itself.
            list.Remove(list[0]);

            Dictionary<uint, Asset> dic = new Dictionary<uint, Asset>();
            _SvrConfig.Clear();
            _updateList.Clear();

            // Defaults to "1.0.1" when nothing was stored before.
            string last_version = PlayerPrefs.GetString(this.ToString() + "version", "1.0.1");

            foreach (string str in list)
            {

                string[] item = str.Split(',');

                Asset asset = new Asset();
                asset.ID = Convert.ToUInt32(item[0]);
                asset.name = item[1];
                asset.version = Convert.ToInt32(item[3]);

                // These rows keep their URL as given. Later code reads entries 100100009 and
                // 100100020 from here.
                if (asset.ID > 100100000)
                {
                    asset.url = item[2];
                    _SvrConfig.Add(asset.ID, asset);
                }
                else if (asset.ID == 100100000)
                {
                    asset.url = item[2];
                    // Segments are compared as strings, so "01" and "1" count as different.
                    List<string> curVersionSum = new List<string>(GAEntry.instance.VERSION_ID.Split(new char[] { '.' },
                        System.StringSplitOptions.RemoveEmptyEntries));

                    if (asset.name != GAEntry.instance.VERSION_ID)
                    {
                        List<string> newVersionSum = new List<string>(asset.name.Split(new char[] { '.' },
                            System.StringSplitOptions.RemoveEmptyEntries));

                        //三段式新版本识别 第一段为客户端 第二段为主要功能更新  第三段版本为小更新
                        if (newVersionSum.Count == curVersionSum.Count)
                        {
                            // Example: with a current version of "1.2.3", the server name "1.3.0"
                            // sets force and "1.2.5" sets notify. A name with a different number
                            // of segments sets neither flag.
                            if (newVersionSum[0] != curVersionSum[0] ||
                                newVersionSum[1] != curVersionSum[1])
                            {
                                _updateAsset = asset;
                                _forceUpdate = true;
                            }
                            else if (newVersionSum[2] != curVersionSum[2])
                            {
                                _updateAsset = asset;
                                _notifyUpdate = true;
                            }
                        }
                    }

                    _isMaintain = (asset.version == 2);

                    // Runs only when this row is present. A changed first or second segment since
                    // the last stored version clears the file cache once, and the current version
                    // is then stored so the check does not repeat.
                    if (last_version != GAEntry.instance.VERSION_ID)
                    {
                        List<string> lastVersionSum = new List<string>(last_version.Split(new char[] { '.' },
                            System.StringSplitOptions.RemoveEmptyEntries));

                        if (lastVersionSum.Count == curVersionSum.Count)
                        {
                            if (lastVersionSum[0] != curVersionSum[0] ||
                                lastVersionSum[1] != curVersionSum[1])
                            {
                                CachingMng.CleanFileCache();
                            }
                        }

                        PlayerPrefs.SetString(this.ToString() + "version", GAEntry.instance.VERSION_ID);
                        PlayerPrefs.Save();
                    }
                }
                else if (asset.ID == 100000001)
                {
                    asset.url = item[2];
                    int type = int.Parse(item[4]);

                    // -1 means no version has been stored yet, so the first run always queues this
                    // entry.
                    int last_loading_mediator_version = PlayerPrefs.GetInt("LoadingMediatorversion", -1);

                    if (last_loading_mediator_version != asset.version)
                    {
                        // The version is stored when the entry is queued, not after it is
                        // downloaded. The next run queues it only if the server version changes
                        // again.
                        PlayerPrefs.SetInt("LoadingMediatorversion", asset.version);
                        PlayerPrefs.Save();
                        GAUpdateAsset update = new GAUpdateAsset(0, asset.url, asset.version, asset.name, type);
                        _updateList.Add(update);
                    }
                }

                else
                {
                    // Rows here carry a path relative to GAEntry.getpath, so the prefix is added.
                    asset.url = GAEntry.getpath + item[2];
                    dic.Add(asset.ID, asset);
                }
            }

            GAEntry.instance.Func_ConfigInit();

            GARoomProxy proxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            proxy.Func_SendToServerLoginMode();

            // ConfigAllFinish runs once GAConfigManager has loaded every entry in dic.
            GAConfigManager.instance.Load(dic, ConfigAllFinish);
        }

        /// <summary>
        /// Adjusts the URL in column 2 by the value in column 3. With "-1", every ".patch" is
        /// removed and "_0.patch" is appended, so "a.patch" becomes "a_0.patch". With "0" or "1",
        /// ".apk" is appended when missing. Other values return the URL unchanged. It checks only
        /// that the array is non-empty, so fewer than four columns throws.
        /// </summary>
        private string DealUrl(string[] item)
        {
            string url = string.Empty;
            if (item != null && item.Length > 0)
            {
                url = item[2];
                if (item[3] == "-1")
                {
                    if (url.Contains(".patch"))
                    {
                        url = url.Replace(".patch", string.Empty);
                    }
                    url += "_" + 0 + ".patch";
                    return url;
                }
                if (item[3] == "0" || item[3] == "1")
                {
                    if (!url.Contains(".apk"))
                    {
                        url += ".apk";
                    }
                    return url;
                }
                return url;
            }
            return url;
        }

        /// <summary>
        /// Starts the startup pipeline by subscribing DownLoadConfig to the loading view's init
        /// event and showing the view.
        /// </summary>
        public void Loading()
        {
            bool viewInstantiate = false;

            _loading = GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator;
            if (_loading.ViewComponent != null)
            {
                viewInstantiate = true;
                _loading.ViewComponent.initFinishVar += DownLoadConfig;
            }

            GameFacade.Instance.SendNotification("LoadingMediatorshow");

            // When the view did not exist before the show notification, the subscription is made
            // afterwards, so ViewComponent must exist once the notification returns.
            if (!viewInstantiate)
            {
                _loading.ViewComponent.initFinishVar += DownLoadConfig;
            }
        }

        /// <summary>
        /// Returns null for a library that no UI list registered.
        /// </summary>
        public UIAsset GetUIAsset(GAUILib lib)
        {
            if (!_uiAssets.ContainsKey(lib))
            {
                return null;
            }

            return _uiAssets[lib];
        }

        /// <summary>
        /// Called each frame during startup downloads. It shows the progress of the entry at the
        /// head of the queue, or a full bar once the queue is empty.
        /// </summary>
        private void UpdateProgress()
        {
            if (_updateList.Count > 0)
            {
                _loading.ViewComponent.SetProgressValue(_updateList[0].progress, false);
            }
            else
            {
                _loading.ViewComponent.SetProgressValue(1f);
            }
        }

        /// <summary>
        /// Continues after all startup configs are loaded. It needs entries 100100009 in SvrConfig
        /// and spsvr_kval in the configs, and sets the bar to 40%. It appends update entries in a
        /// fixed order, UI, patches, audio, textures, head icons, share icons and poker, and that
        /// order is also the download order. Entries that LoadFinish already queued stay at the
        /// front, and their size is not part of totalUpdateFileSize.
        /// </summary>
        [LuaCallCSharp]
        private void ConfigAllFinish()
        {
            Asset asset = Instance.SvrConfig[100100009];
            string version_url_str = asset.url;

            GameRoomList.InitGameServerIp(version_url_str);

            string result = GAConfigManager.instance.Get(GAConfigManager.ConfigLib.spsvr_kval);


            SupportClient.SetKValue(result);

            _loading.ViewComponent.SetProgressValue(0.4f);

            int totalUpdateFileSize = 0;
            List<GAUpdateAsset> ui_list = InitUIAsset();
            totalUpdateFileSize += GetUpdateResSize(ui_list);
            _updateList.AddRange(ui_list);
            List<GAUpdateAsset> patch_list = PatchManager.Instance.Init();
            totalUpdateFileSize += GetUpdateResSize(patch_list);
            _updateList.AddRange(patch_list);
            List<GAUpdateAsset> ac_list = GAAudioClipManager.Instance.Init();
            totalUpdateFileSize += GetUpdateResSize(ac_list);
            _updateList.AddRange(ac_list);
            List<GAUpdateAsset> tr_list = GATextureResManager.InstanceVar.Func_Init();
            totalUpdateFileSize += GetUpdateResSize(tr_list);
            _updateList.AddRange(tr_list);
            List<GAUpdateAsset> hi_list = GAHeadIconResManager.InstanceVar.Func_Init();
            totalUpdateFileSize += GetUpdateResSize(hi_list);
            _updateList.AddRange(hi_list);

            List<GAUpdateAsset> share_icon_list = GAShareIconResManager.InstanceVar.Func_Init();
            totalUpdateFileSize += GetUpdateResSize(share_icon_list);
            _updateList.AddRange(share_icon_list);

            List<GAUpdateAsset> poker_list = GAPokerResManager.InstanceVar.Func_Init();
            totalUpdateFileSize += GetUpdateResSize(poker_list);
            _updateList.AddRange(poker_list);

            GAStoreProxy proxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            proxy.InitLib();
            GATextManager.Instance.Load();
            // Snapshot used as the denominator for progress.
            _updateCount = _updateList.Count;
            if (_updateCount > 0)
            {
                // On a local-area connection, downloads start without asking.
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    Download_CallBack();
                else
                {
                    // Example: a total of 3072 gives 3.0, which is above 2.5, so a prompt shows
                    // "3.0" and offers exit or update. A total of 2048 gives 2.0 and downloads
                    // start without a prompt.
                    float result1 = (totalUpdateFileSize * 1.0f) / (1024 * 1.0f);
                    if (result1 > 2.5f)
                    {
                        string text = string.Concat(new string[]
                        {
                            "发现新的版本(" ,result1.ToString("0.0"),"M)立即更新?"
                        });

                        AlertInfo info = new AlertInfo("获取更新",
                       text, "退出游戏", "更新", ExitGame_CallBack, Download_CallBack, BtnColor.red, BtnColor.green);
                        GameFacade.Instance.SendNotification("AlertMediatorshow message", info);
                    }
                    else
                        Download_CallBack();
                }
            }
            else
            {
                // With nothing queued, loading goes straight to the next stage.
                LoadNext();
            }
        }

        private void ExitGame_CallBack()
        {
            XDataMessage.ExitApp();
        }

        /// <summary>
        /// Also serves as the update button's callback. It needs _updateList to be non-empty, which
        /// ConfigAllFinish checks before reaching it.
        /// </summary>
        private void Download_CallBack()
        {
            SetProgress();
            _updateList[0].StartDownload(UpdateCallBack);
            Main.updateEvent -= UpdateProgress;
            Main.updateEvent += UpdateProgress;
        }

        /// <summary>
        /// Completion handler for a startup download. It drops the finished head entry, so entries
        /// download one after another. After the last one it stops per-frame progress and moves on
        /// to LoadNext.
        /// </summary>
        private void UpdateCallBack(string name)
        {
            _updateList.RemoveAt(0);
            SetProgress();
            if (_updateList.Count == 0)
            {
                Main.updateEvent -= UpdateProgress;
                LoadNext();
            }
            else
            {
                _updateList[0].StartDownload(UpdateCallBack);
            }
        }

        /// <summary>
        /// Shows completed versus total, so a batch of 5 with 3 left shows 2 of 5.
        /// </summary>
        private void SetProgress()
        {
            _loading.ViewComponent.SetProgress(_updateCount - _updateList.Count, _updateCount);
        }

        /// <summary>
        /// Reads the uilist config rows, registers each as a UIAsset, and returns update entries
        /// for those that CachingMng.nUpdateVersion reports for their URL and version. Column 4
        /// supplies the type passed to GAUpdateAsset.
        /// </summary>
        private List<GAUpdateAsset> InitUIAsset()
        {
            List<GAUpdateAsset> list = new List<GAUpdateAsset>();

            List<string> str_list = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.uilist);

            foreach (string str in str_list)
            {
                string[] item = str.Split(',');

                uint ID = Convert.ToUInt32(item[0]);
                int version = Convert.ToInt32(item[3]);

                int type = Convert.ToInt32(item[4]);

                string url = GAEntry.getpath + item[2];

                UIAsset asset = new UIAsset(ID, item[1], url, version);

                _uiAssets.Add(asset.ID, asset);

                if (CachingMng.nUpdateVersion(asset.Url, asset.Version))
                {
                    GAUpdateAsset update = new GAUpdateAsset(0, asset.Url, asset.Version, asset.Name, type);
                    list.Add(update);
                }
            }
            return list;
        }

        /// <summary>
        /// Same as the parameterless version but reads the given current-game config key. An
        /// existing ID is replaced rather than added, so it can run again without throwing.
        /// </summary>
        private List<GAUpdateAsset> InitUIAsset(uint key)
        {
            List<GAUpdateAsset> list = new List<GAUpdateAsset>();

            List<string> str_list = GAConfigManager.instance.ParseCur(key);

            foreach (string str in str_list)
            {
                string[] item = str.Split(',');

                uint ID = Convert.ToUInt32(item[0]);
                int version = Convert.ToInt32(item[3]);

                int type = Convert.ToInt32(item[4]);

                string url = GAEntry.getpath + item[2];

                UIAsset asset = new UIAsset(ID, item[1], url, version);

                if (_uiAssets.ContainsKey(asset.ID))
                {
                    _uiAssets[asset.ID] = asset;
                }
                else
                {
                    _uiAssets.Add(asset.ID, asset);
                }

                if (CachingMng.nUpdateVersion(asset.Url, asset.Version))
                {
                    GAUpdateAsset update = new GAUpdateAsset(0, asset.Url, asset.Version, asset.Name, type);
                    list.Add(update);
                }
            }
            return list;
        }


        /// <summary>
        /// LoadAudioClip runs when the alert mediator reports that its load has finished.
        /// </summary>
        private void LoadUI()
        {
            GAAlertMediator alert = GameFacade.Instance.RetrieveMediator("AlertMediator") as GAAlertMediator;
            alert.loadFinishWithName += LoadAudioClip;
            GameFacade.Instance.SendNotification("AlertMediatorload");
        }

        /// <summary>
        /// Starts a callback chain in which each finish handler starts the next loader: patches,
        /// textures, head icons, poker, share icons, then UI.
        /// </summary>
        private void LoadNext()
        {
            _loading.ViewComponent.NothingStr();
            PatchManager.Instance.StartLoading(LoadPatchResFinish);
        }

        private void LoadPatchResFinish(bool flag)
        {
            // Repair is called before texture loading whatever flag the patch loader reports.
            PatchManager.Instance.Repair();
            LoadTextureRes();
        }

        private void LoadTextureRes()
        {
            GATextureResManager.InstanceVar.Func_StartLoading(LoadTextureResFinish);
        }

        private void LoadTextureResFinish(bool flag)
        {
            LoadHeadIconRes();
        }

        private void LoadHeadIconRes()
        {
            GAHeadIconResManager.InstanceVar.Func_StartLoading(LoadHeadIconResFinish);
        }

        private void LoadHeadIconResFinish(bool flag)
        {
            GAPokerResManager.InstanceVar.Func_StartLoading(LoadPokerResFinish);
        }

        private void LoadPokerResFinish(bool flag)
        {
            LoadShareIconRes();
        }

        private void LoadShareIconRes()
        {
            GAShareIconResManager.InstanceVar.Func_StartLoading(LoadShareIconResFinish);
        }

        /// <summary>
        /// Only a true flag continues to UI loading. False ends the chain here.
        /// </summary>
        private void LoadShareIconResFinish(bool flag)
        {
            if (flag)
            {
                LoadUI();
            }
        }

        /// <summary>
        /// Unsubscribes itself so that it runs once per LoadUI. When CheckVersionUpdate showed a
        /// maintenance or update dialog, audio loading and login do not start. Otherwise the
        /// UP_Assets preference is reset to 0 first.
        /// </summary>
        private void LoadAudioClip(string name)
        {
            GAAlertMediator alert = GameFacade.Instance.RetrieveMediator("AlertMediator") as GAAlertMediator;
            alert.loadFinishWithName -= LoadAudioClip;

            bool blank = CheckVersionUpdate();
            if (!blank)
            {
                PlayerPrefs.SetInt(Constant.UP_Assets, 0);
                PlayerPrefs.Save();
                StartLoadingAudioClip();
            }
        }

        public void ResetUpdateFailedTime()
        {
            PlayerPrefs.SetInt("Incrementally Update Download Time", 0);
            PlayerPrefs.SetInt("Incrementally Update Merge Time", 0);
            PlayerPrefs.SetInt("Incrementally Update Install Time", 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Sets the incremental-update proxy's config ID to 100100033 and IsInstalMine to true,
        /// then checks using the stored update row.
        /// </summary>
        private bool CheckVersionUpdate()
        {
            var mProxy = GameFacade.Instance.RetrieveProxy(Common.GAIncrementallyUpdateProxy.NAME) as Common.GAIncrementallyUpdateProxy;
            mProxy.Md5ConfigId = 100100033;
            mProxy.IsInstalMine = true;
            return CheckVersionUpdate(_updateAsset.url, _updateAsset.version);
        }

        /// <summary>
        /// Returns true when a dialog was shown. Maintenance takes priority over force and force
        /// over notify. The URL argument is replaced by the URL of SvrConfig entry 100100020, so
        /// that entry must exist, and type is not read.
        /// </summary>
        public bool CheckVersionUpdate(string url, int type)
        {
            bool flag = true;
            Asset asset = Instance.SvrConfig[100100020];
            url = asset.url;

            if (_isMaintain)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                    new AlertInfo(
                        GATextManager.Instance.GetByID("260008"),
                        GATextManager.Instance.GetByID("130060"),
                        GATextManager.Instance.GetByID("130006"), Exit, false));
            }
            else if (_forceUpdate)
            {
                XDataMessage.clientMsgEvent.On_MessageBox(1, 0, GATextManager.Instance.GetByID("130007"), GATextManager.Instance.GetByID("130029"), "2", url);
            }
            else if (_notifyUpdate)
            {
                XDataMessage.clientMsgEvent.On_MessageBox(2, 0, GATextManager.Instance.GetByID("130036"), GATextManager.Instance.GetByID("130046"), "2", url);
            }
            else
            {
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Sets _forceUpdate before anything else, so later checks treat an update as forced. In
        /// maintenance it only shows the exit alert. For type -1 or 0 it fetches the update size
        /// first and words the prompt with it; other types get a prompt without a size.
        /// </summary>
        public void GetVersionUpdate(string url, int type, string gamename, bool isUpdateMine)
        {
            _forceUpdate = true;

            if (_isMaintain)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                    new AlertInfo(
                        GATextManager.Instance.GetByID("260008"),
                        GATextManager.Instance.GetByID("130060"),
                        GATextManager.Instance.GetByID("130006"), Exit, false));
                return;
            }

            if (type == -1 || type == 0)
            {
                string str = InitDownloadFile(url, type);

                if (str.Equals(EXCEPTION_STR))
                {
                    UpdateException(false);
                    return;
                }

                // "0.00" is the formatted zero size, so the update starts without a prompt.
                if (str == "0.00")
                {
                    UpdateNewVersion();
                    return;
                }

                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                    new AlertInfo(
                    GATextManager.Instance.GetByID("130007"),
                    GATextManager.Instance.GetByID("130159", gamename, str),
                    GATextManager.Instance.GetByID("130009"),
                    UpdateNewVersion, true));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                    new AlertInfo(
                    GATextManager.Instance.GetByID("130007"),
                    GATextManager.Instance.GetByID("130160", gamename),
                    GATextManager.Instance.GetByID("130009"),
                    UpdateNewVersion, true));
            }
        }

        private void UpdateNewVersion()
        {
            InputMng.instance.Start("AlertMediator");
        }

        /// <summary>
        /// Returns the update size formatted with two decimals, such as "1.50" for 1.5, or
        /// EXCEPTION_STR. The URL must be non-empty and contain ".apk" or ".patch", and a size of
        /// -1 from the proxy counts as a failure.
        /// </summary>
        private string InitDownloadFile(string url, int version)
        {
            if (string.IsNullOrEmpty(url) || (!url.Contains(".apk") && !url.Contains(".patch")))
            {
                return EXCEPTION_STR;
            }

            var mProxy = GameFacade.Instance.RetrieveProxy(Common.GAIncrementallyUpdateProxy.NAME) as Common.GAIncrementallyUpdateProxy;
            mProxy.InitUpdateFile(url, version);

            float size = mProxy.GetUpdateSize();
            if (size == -1f)
            {
                return EXCEPTION_STR;
            }
            return string.Format("{0:F}", size);
        }

        /// <summary>
        /// With true, the alert has two buttons, one calling Exit and one calling ServiceTel. With
        /// false, it has a single button that calls ServiceTel.
        /// </summary>
        private void UpdateException(bool isUpdateMine = true)
        {
            if (isUpdateMine)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                    new AlertInfo(
                        GATextManager.Instance.GetByID("130147"),
                        GATextManager.Instance.GetByID("130148"),
                        GATextManager.Instance.GetByID("130150"),
                        GATextManager.Instance.GetByID("130149"),
                        Exit, ServiceTel, BtnColor.red, BtnColor.green));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                    new AlertInfo(
                        GATextManager.Instance.GetByID("130147"),
                        GATextManager.Instance.GetByID("130148"),
                        GATextManager.Instance.GetByID("130149"),
                        ServiceTel, true));
            }
        }

        private void ServiceTel()
        {
            GameFacade.Instance.SendNotification("call Phone num", GATextManager.Instance.GetByID("260017"));
        }

        private void Exit()
        {
            GameFacade.Instance.SendNotification("exit application");
        }

        /// <summary>
        /// OnLogin runs when audio loading finishes, and is the last step of the startup chain.
        /// </summary>
        public void StartLoadingAudioClip()
        {
            GAAudioClipManager.Instance.StartLoading(OnLogin);
        }

        /// <summary>
        /// Shows the loading view again, sets the bar to 60% and sends login. The flag from the
        /// audio loader is not checked.
        /// </summary>
        private void OnLogin(bool val)
        {
            GameFacade.Instance.SendNotification("LoadingMediatorshow");
            _loading.ViewComponent.SetProgressValue(0.6f);
            GameFacade.Instance.SendNotification("login");
        }

        /// <summary>
        /// Begins the per-game update check. InitComplete stays false until either nothing needs
        /// downloading or the last download finishes. Later if blocks override earlier ones, and an
        /// ID matching none of them keeps its own enum name. For example, QIONGHU_POKER_QZNN maps
        /// to "QIU_QIU".
        /// </summary>
        public void CheckUpdateList(Action<bool, int> updateCheckFinish)
        {
            RenvoVio.GameHall.ClientMessageEvent.InitComplete = false;
            this._updateCheckFinish = updateCheckFinish;

            _curGameName = GlobalVar.GetGameIdType(GlobalVar.GAME_ID).ToString();
            if ((GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.QIU_QIU ||
                GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.WAN_RENNIU_NIU))
            {
                _curGameName = GameId_Type.QIU_QIU.ToString();
            }

            if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.ERQUNIU_CROCODILE_ZJH ||
                    GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.ERQUNIU_CROCODILE_JCZJH)
            {
                _curGameName = GameId_Type.ERQUNIU_CROCODILE_ZJH.ToString();
            }

            if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.QIONGHU_POKER_ZJH ||
                  GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.QIONGHU_POKER_ERMJH)
            {
                _curGameName = GameId_Type.QIONGHU_POKER_ZJH.ToString();
            }
            if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.QIONGHU_POKER_ERQUNIU ||
                   GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.QIONGHU_POKER_QZNN)
            {
                _curGameName = GameId_Type.QIU_QIU.ToString();
            }


            // The three mahjong games share one resource set (the 1010000xx keys).
            if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.MCMJ ||
                   GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.TDHMJ)
            {
                _curGameName = GameId_Type.YSMJ.ToString();
            }

            if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.BRNN)
            {
                _curGameName = GameId_Type.BRNN.ToString();
            }

            if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.HUANLE_TEAM_DDZ_LAIZI ||
                   GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.HUANLE_TEAM_DDZ)
            {
                _curGameName = GameId_Type.HUANLE_TEAM_DDZ_LAIZI.ToString();
            }

            // LoadCurConfig continues when this game's configlist arrives.
            string getConfig = GAEntry.getConfigServer + "/game/" + _curGameName + "/config/configlist";

            _configDownLoader = DownloadManager.instance.DownLoadAndCache<TextAsset>(
                    DownloadManager.Pipe.P0, "configlist", getConfig, 1, LoadCurConfig);
        }

        /// <summary>
        /// Parses the per-game configlist. The header line is dropped and each row is trimmed,
        /// which removes trailing "\r", before the comma split. Every row goes to the dictionary
        /// with a URL of getpath + "/game/" + folder + column 2. For example, "/ui/a" under QIU_QIU
        /// becomes getpath/game/QIU_QIU/ui/a. A duplicate ID throws.
        /// </summary>
        private void LoadCurConfig(string name)
        {
            string context = _configDownLoader.Get().text;
            _configDownLoader.Unload(true);

            List<string> list = new List<string>(context.Split(new char[] { '\n' },
            StringSplitOptions.RemoveEmptyEntries));
            list.Remove(list[0]);

            Dictionary<uint, Asset> dic = new Dictionary<uint, Asset>();

            foreach (string str in list)
            {
                string[] item = str.Trim().Split(',');

                Asset asset = new Asset();
                asset.ID = Convert.ToUInt32(item[0]);
                asset.name = item[1];
                asset.url = GAEntry.getpath + "/game/" + _curGameName + item[2];
                asset.version = Convert.ToInt32(item[3]);

                dic.Add(asset.ID, asset);
            }
            GAConfigManager.instance.LoadCurConfig(dic, CurConfigAllFinish);
        }

        /// <summary>
        /// Rebuilds _updateList from the current game's config keys. Each case calls the managers
        /// with keys that share a per-game prefix. Games with no case queue nothing and report no
        /// update. Reports through _updateCheckFinish: true with the summed size when anything is
        /// queued; otherwise it sets InitComplete and reports false with 0.
        /// </summary>
        private void CurConfigAllFinish()
        {
            // Any startup entries still queued are dropped, so this batch holds only the current
            // game's entries.
            _updateList.Clear();
            int totalUpdateFileSize = 0;
            List<GAUpdateAsset> list = null;
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.QIU_QIU:
                case GameId_Type.WAN_RENNIU_NIU:
                case GameId_Type.QIONGHU_POKER_ERQUNIU:
                case GameId_Type.QIONGHU_POKER_QZNN:
                case GameId_Type.YSMJ:
                case GameId_Type.MCMJ:
                case GameId_Type.TDHMJ:
                    {
                        list = GAAudioClipManager.Instance.InitCur(101000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(101000003);

                        list = GASceneManager.InstanceVar.Func_Init(101000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);

                        // The raw rows for this key are parsed here and passed to the model
                        // manager.
                        List<string> item = GAConfigManager.instance.ParseCur(101000006);
                        list = GAModelManager.Instance.Func_Init(item);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.ERQUNIU_CROCODILE_ZJH:
                case GameId_Type.ERQUNIU_CROCODILE_JCZJH:
                    {

                        list = GAAudioClipManager.Instance.InitCur(111000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(111000003);

                        list = GASceneManager.InstanceVar.Func_Init(111000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);

                        List<string> item = GAConfigManager.instance.ParseCur(111000006);
                        list = GAModelManager.Instance.Func_Init(item);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.QIONGHU_POKER_ZJH:
                case GameId_Type.QIONGHU_POKER_ERMJH:
                    {
                        list = GAAudioClipManager.Instance.InitCur(112000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(112000003);

                        list = GASceneManager.InstanceVar.Func_Init(112000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);

                        List<string> item = GAConfigManager.instance.ParseCur(112000006);
                        list = GAModelManager.Instance.Func_Init(item);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.BRNN:
                    {
                        list = GAAudioClipManager.Instance.InitCur(114000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(114000003);

                        list = GASceneManager.InstanceVar.Func_Init(114000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);

                        List<string> item = GAConfigManager.instance.ParseCur(114000006);
                        list = GAModelManager.Instance.Func_Init(item);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.HUANLE_TEAM_DDZ_LAIZI:
                case GameId_Type.HUANLE_TEAM_DDZ:
                    {
                        list = GAAudioClipManager.Instance.InitCur(106000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(106000003);

                        list = GASceneManager.InstanceVar.Func_Init(106000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);

                        List<string> item = GAConfigManager.instance.ParseCur(106000006);
                        list = GAModelManager.Instance.Func_Init(item);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.DDZ:
                case GameId_Type.HUNAN_MJ:
                    {
                        list = GAAudioClipManager.Instance.InitCur(103000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(103000003);

                        list = GASceneManager.InstanceVar.Func_Init(103000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.JZD:
                case GameId_Type.YUN_SHAN_JIAN_HUHUNAN_MJ:
                    {
                        list = GAAudioClipManager.Instance.InitCur(105000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(105000003);

                        list = GASceneManager.InstanceVar.Func_Init(105000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.JZDFIVE:
                case GameId_Type.TIANDIHU_POKER_MJ:
                    {
                        list = GAAudioClipManager.Instance.InitCur(110000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(110000003);

                        list = GASceneManager.InstanceVar.Func_Init(110000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.JZDFOUR:
                case GameId_Type.MCQPMJ_MJ:
                    {
                        list = GAAudioClipManager.Instance.InitCur(113000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(113000003);

                        list = GASceneManager.InstanceVar.Func_Init(113000005);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.WangSan:
                case GameId_Type.BAODING_MJ:
                {
                    list = GAAudioClipManager.Instance.InitCur(115000004);
                    totalUpdateFileSize += GetUpdateResSize(list);
                    _updateList.AddRange(list);
                    list = InitUIAsset(115000003);

                    list = GASceneManager.InstanceVar.Func_Init(115000005);
                    totalUpdateFileSize += GetUpdateResSize(list);
                    _updateList.AddRange(list);
                    break;
                }
                case GameId_Type.JIANG_ZUIDIZHU_FIVE:
                    {
                        // These two games clear the scene manager instead of queueing scene
                        // entries, and their UI entries are added to the queue.
                        GASceneManager.InstanceVar.Func_Clear();

                        list = GAAudioClipManager.Instance.InitCur(108000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(108000003);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                case GameId_Type.JIANG_ZUIDIZHU_FOUR:
                    {
                        GASceneManager.InstanceVar.Func_Clear();

                        list = GAAudioClipManager.Instance.InitCur(109000004);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        list = InitUIAsset(109000003);
                        totalUpdateFileSize += GetUpdateResSize(list);
                        _updateList.AddRange(list);
                        break;
                    }
                default:
                    break;
            }
            _updateCount = _updateList.Count;

            if (_updateCount > 0)
            {
                if (this._updateCheckFinish != null)
                    this._updateCheckFinish(true, totalUpdateFileSize);
            }
            else
            {
                RenvoVio.GameHall.ClientMessageEvent.InitComplete = true;
                if (this._updateCheckFinish != null)
                    this._updateCheckFinish(false, totalUpdateFileSize);
            }
        }

        /// <summary>
        /// Sums each entry's _size. An empty list gives 0.
        /// </summary>
        private int GetUpdateResSize(List<GAUpdateAsset> list)
        {
            int totalSize = 0;
            for (var i = 0; i < list.Count; i++)
            {
                totalSize += list[i]._size;
            }
            return totalSize;
        }

        public void StartUpdate(Action updateFinish)
        {
            StartUpdate(updateFinish, null);
        }

        /// <summary>
        /// Stores both callbacks and starts the first entry. With an empty queue no download starts
        /// and neither callback runs.
        /// </summary>
        public void StartUpdate(Action updateFinish, Action curUpdateCallBack)
        {
            _updateFinish = updateFinish;
            _curUpdateCallback = curUpdateCallBack;
            if (_updateList.Count > 0)
            {
                _updateList[0].StartDownload(UpdateCurCallBack);
            }
        }

        /// <summary>
        /// Completion handler for a per-game download. It removes the finished head entry. After
        /// the last one it sets InitComplete and calls _updateFinish. Otherwise it calls
        /// _curUpdateCallback before starting the next entry, so the callback sees the updated
        /// counts.
        /// </summary>
        private void UpdateCurCallBack(string name)
        {
            _updateList.RemoveAt(0);

            if (_updateList.Count == 0)
            {
                RenvoVio.GameHall.ClientMessageEvent.InitComplete = true;
                if (this._updateFinish != null)
                    this._updateFinish();
            }
            else
            {
                if (this._curUpdateCallback != null)
                    this._curUpdateCallback();
                _updateList[0].StartDownload(UpdateCurCallBack);
            }
        }

        /// <summary>
        /// Number of entries finished in the current batch, so a batch of 5 with 2 left gives 3.
        /// </summary>
        public int curUpdateIndex
        {
            get
            {
                return _updateCount - _updateList.Count;
            }
        }
        public int totalUpdateCount
        {
            get
            {
                return _updateCount;
            }
        }

        /// <summary>
        /// Progress of the entry at the head of the queue, or 1 when nothing is queued.
        /// </summary>
        public float curUpdateProgress
        {
            get
            {
                if (_updateList.Count == 0)
                {
                    return 1;
                }
                return this._updateList[0].progress;
            }
        }

    }
}
