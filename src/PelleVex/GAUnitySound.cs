/*
 * Plays game audio through Unity AudioSource components and serves display text and a few input
 * checks. Sound effects go to a static pool of AudioSources keyed 0, 1, 2… in creation order, each
 * a child of the scene object "GameWorld", and a source is reused once it stops playing.
 * Background music uses the AudioSource on "GameWorld" itself, so that object and component must
 * exist before any background call. GATextManager holds key-to-text pairs loaded from the text
 * config, fills "xxxxx" placeholders with caller values and falls back to a built-in table.
 */
namespace PelleVex
{
    using System.Collections.Generic;
    using UnityEngine;

    public class GAUnitySound
    {
        /// <summary>
        /// Effect volume is read only when a pooled source is started, so changing it leaves sounds
        /// that are already playing unchanged.
        /// </summary>
        private static float efvolumeVar = 1f;

        /// <summary>
        /// Background volume. Func_SetBKSoundVal also pushes it onto the background source at once.
        /// </summary>
        private static float bkvolumeVar = 1f;

        private static bool _isVibrateVar = true;

        private static GAUnitySound _instanceVar;

        // Public Properties
        public static bool isVibrateVar
        {
            get
            {
                return _isVibrateVar;
            }
            set
            {
                _isVibrateVar = value;
            }
        }

        public static GAUnitySound instanceVar
        {
            get
            {
                if (_instanceVar == null)
                {
                    _instanceVar = new GAUnitySound();
                }
                return _instanceVar;
            }
        }

        public AudioClip audioVar = null ;

        // Public Fields
        public static Dictionary<int, AudioSource> _audiolistVar = new Dictionary<int, AudioSource>();

        // Methods
        public static void Func_AudioPlaySound(AudioClip ac, bool isloop)
        {
            // The loop looks sources up by key i. This works because keys are added as the current
            // count, so they run from 0 to Count-1 without gaps.
            int num = 0;
            for (int i = 0; i < _audiolistVar.Count; i++)
            {
                // A paused source also reports not playing, so it counts as idle and its clip is
                // replaced here.
                if (!_audiolistVar[i].isPlaying)
                {
                    _audiolistVar[i].volume = efvolumeVar;
                    _audiolistVar[i].clip = ac;
                    _audiolistVar[i].loop = isloop;
                    _audiolistVar[i].Play();
                    num = i;
                    return;
                }
            }
            // Reaching this point means no idle source exists, so a new one is created under
            // GameWorld, named after its pool key, started and added under the next key. For
            // example, with three busy sources it becomes key 3, named "3AudioSource".
            if (num == 0)
            {
                GameObject go = new GameObject();
                go.transform.parent = GameObject.Find("GameWorld").transform;
                go.transform.name = _audiolistVar.Count + "AudioSource";
                go.AddComponent<AudioSource>();
                go.GetComponent<AudioSource>().volume = efvolumeVar;
                go.GetComponent<AudioSource>().clip = ac;
                go.GetComponent<AudioSource>().loop = isloop;
                go.GetComponent<AudioSource>().Play();
                _audiolistVar.Add(_audiolistVar.Count, go.GetComponent<AudioSource>());
            }
        }

        public static void Func_AudioPlayBkSound(AudioClip ac,  bool isloop = true)
        {
            // Volume and loop are set on every call, but Play runs only when the background source
            // is idle, so a call while music plays does not restart it.
            GameObject.Find("GameWorld").GetComponent<AudioSource>().volume = bkvolumeVar;
            GameObject.Find("GameWorld").GetComponent<AudioSource>().loop = isloop;
            GameObject.Find("GameWorld").GetComponent<AudioSource>().clip = ac;
            if (!GameObject.Find("GameWorld").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("GameWorld").GetComponent<AudioSource>().Play();
            }

        }

        public static void Func_AudioStopBkSound()
        {
            // Stops only when a clip is assigned; with no clip the call does nothing.
            if (GameObject.Find("GameWorld").GetComponent<AudioSource>().clip != null)
            {
                GameObject.Find("GameWorld").GetComponent<AudioSource>().Stop();
            }
        }

        public static AudioSource Func_GetBKAudioSource()
        {
            AudioSource bksource;
            bksource = GameObject.Find("GameWorld").GetComponent<AudioSource>();
            return bksource;
        }

        public static bool Func_BkSoundIsPlay()
        {
            return Func_GetBKAudioSource().isPlaying;
        }

        /// <summary>
        /// Returns true only when the background clip's name equals id and it is playing. A paused
        /// or stopped match returns false.
        /// </summary>
        public static bool Func_BkSoundIsPlayByid(string id)
        {
            AudioSource audios = Func_GetBKAudioSource();
            if (audios != null && audios.clip != null)
            {
                if (audios.clip.name == id ) {
                    if (audios.isPlaying)
                    {
                        return true;
                    }
                }            
            }
            return false;
        }

        public static void Func_AudioPauseBkSound()
        {
            if (GameObject.Find("GameWorld").GetComponent<AudioSource>().clip != null)
            {
                GameObject.Find("GameWorld").GetComponent<AudioSource>().Pause();
            }
        }


        public static void Func_AudioPlayStop(AudioClip ac)
        {
            // Acts on the first pooled source holding this clip. Clearing its clip afterwards
            // means later lookups for the same clip skip it, and the now idle source is free for
            // reuse.
            if (Func_GetAudioSource(ac) != null)
            {
                Func_GetAudioSource(ac).Stop();
                Func_GetAudioSource(ac).clip = null;
            }
        }

        public static void Func_AudioPlayPause(AudioClip ac)
        {
            // Pauses only a playing source, so pausing twice or pausing a stopped clip has no
            // effect.
            if (Func_GetAudioSource(ac) != null && Func_GetAudioSource(ac).isPlaying)
            {
                Func_GetAudioSource(ac).Pause();
            }
        }

        private bool Func_GetCurrAudioSource(AudioSource audios)
        {
            return audios.isPlaying;
        }

        private static AudioClip Func_GetLoadPageSound()
        {
            AudioClip audioS = new AudioClip();

            audioS = (AudioClip)Resources.Load("load/open_door");



            return audioS;
        }

        public static void Func_AudioPlaytLoadPageSound(bool isloop=false)
        {
        }

        public static void Func_SetSoundVal(float val)
        {
            // Affects only effects started after this call. The indexed overload changes one
            // source that is already running.
            efvolumeVar = val;
        }

        public static void Func_SetBKSoundVal(float val)
        {
            bkvolumeVar = val;
            GameObject.Find("GameWorld").GetComponent<AudioSource>().volume = bkvolumeVar;
        }

        public static void Func_Vibrate()
        {
            if (_isVibrateVar)
            {
            }
        }

        // Properties
        public float EfVolumeVar
        {
            get
            {
                return efvolumeVar;
            }
        }

        public float BkVolumeVar
        {
            get
            {
                return bkvolumeVar;
            }
        }

        public static  void Func_SetSoundVal(int index, float val) {

            // Clamps to the 0–1 range, so 1.4 becomes 1. The index is a pool key, and a key not
            // yet created throws KeyNotFoundException.
            _audiolistVar[index].volume = Mathf.Clamp01(val);
        }


        public static  AudioSource Func_GetAudioSource(AudioClip ac)
        {
            // Returns the first match in dictionary order. A null clip matches any source whose
            // clip was cleared by Func_AudioPlayStop.
            foreach (KeyValuePair<int, AudioSource> key in _audiolistVar)
            {
                if (key.Value.clip == ac)
                {
                    return key.Value;
                }
            }
            return null;
        }

    }

    //文本管理 单例模式
    public class GATextManager
    {
        private static GATextManager _instance;
        private Dictionary<string, string> _texts;
        private static Dictionary<string, int> dfb;

        public static GATextManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GATextManager();
                }
                return _instance;
            }
        }

        public GATextManager()
        {
            _texts = new Dictionary<string, string>();
        }
        //从数据或配置文件中加载文本
        public void Load()
        {
            // Clearing first makes a reload replace the whole table instead of merging with old
            // entries.
            _texts.Clear();
            var text = GAConfigManager.instance.Get(GAConfigManager.ConfigLib.text);
            // The config string is parsed as XML and its Texts element is parsed again as its own
            // root. Every Text element below it needs Key and Value children, because a missing
            // one makes .Value throw.
            var xml = System.Xml.Linq.XElement.Parse(text);
            var all = System.Xml.Linq.XElement.Parse(xml.Element("Texts").ToString());
            IEnumerable<System.Xml.Linq.XElement> xText = all.Descendants("Text");
            foreach (System.Xml.Linq.XElement node in xText)
            {
                string strKey = node.Element("Key").Value;
                string strVal = node.Element("Value").Value;

                // A repeated key keeps its first value; later duplicates are skipped.
                if (_texts.ContainsKey(strKey))
                {
                    continue;
                }
                _texts.Add(strKey, strVal);
            }
        }

        //通过ID获取信息
        public string GetByID(string key)
        {
            // Each public overload packs its values, in order, into a list for the private worker,
            // so the first value fills the first placeholder.
            return GetByID(key, new List<string>());
        }
        public string GetByID(string key, string val1)
        {
            return GetByID(key, new List<string>() { val1 });
        }
        public string GetByID(string key, string val1, string val2)
        {
            return GetByID(key, new List<string>() { val1, val2 });
        }
        public string GetByID(string key, string val1, string val2, string val3)
        {
            return GetByID(key, new List<string>() { val1, val2, val3 });
        }
        public string GetByID(string key, string val1, string val2, string val3, string val4)
        {
            return GetByID(key, new List<string>() { val1, val2, val3, val4 });
        }
        public string GetByID(string key, string val1, string val2, string val3, string val4, string val5)
        {
            return GetByID(key, new List<string>() { val1, val2, val3, val4, val5 });
        }
        public string GetByID(string key, string val1, string val2, string val3, string val4, string val5, string val6)
        {
            return GetByID(key, new List<string>() { val1, val2, val3, val4, val5, val6 });
        }

        private string GetByID(string key, List<string> replaceList)
        {
            string val = string.Empty;
            // Only keys found in the loaded table get substitution; other keys go to the fallback
            // switch below.
            if (_texts.ContainsKey(key))
            {
                val = _texts[key];
                if (replaceList != null && replaceList.Count > 0)
                {
                    foreach (string s in replaceList)
                    {
                        // Each pass replaces the first "xxxxx" still left. For example, "A xxxxx B
                        // xxxxx" with values 1 and 2 becomes "A 1 B xxxxx" and then "A 1 B 2".
                        // When no placeholder remains, IndexOf gives -1 and startindex becomes 4,
                        // so the text is returned and any remaining values are ignored.
                        int startindex = val.IndexOf("xxxxx") + 5;
                        if (startindex < 5)
                            return val;
                        // Only the prefix, which ends with the first placeholder, goes through
                        // Replace, so later placeholders in the suffix wait for the next values. A
                        // value that itself contains "xxxxx" would be found by the next pass.
                        string Qianyi = val.Substring(0, startindex).Replace("xxxxx", s);
                        string Houyi = val.Substring(startindex, val.Length - startindex);
                        string hhh = Qianyi + Houyi;
                        val = hhh;
                    }
                }
            }
            else
            {

                // Fallback texts for keys missing from the loaded table, so they are available
                // even before Load has run. They are returned without substitution, and any other
                // unknown key yields an empty string.
                switch (key)
                {
                    case "280040":
                        val = "打牌吧开灯";
                        break;
                    case "260008":
                        val = "提示";
                        break;
                    case "260005":
                        val = "确定";
                        break;
                    case "260006":
                        val = "取消";
                        break;
                    case "130002":
                        val = "\n\n请检查您的网络后重试";
                        break;
                    case "130003":
                        val = "重试";
                        break;
                    case "130046":
                        val = "重新登录";
                        break;
                    case "130006":
                        val = "退出游戏";
                        break;
                    case "130047":
                        val = "\n\n更新资源超时，继续等待吗？";
                        break;
                    case "130048":
                        val = "等待";
                        break;
                    case "130049":
                        val = "\n\n资源更新失败";
                        break;
                    case "130074":
                        val = "提示";
                        break;
                    case "130075":
                        val = "\n\n确定退出游戏吗？";
                        break;
                    case "130076":
                        val = "取消";
                        break;
                    case "130077":
                        val = "确定";
                        break;
                    case "130060":
                        val = "\n\n维护中，请稍后……";
                        break;
                    case "130208":
                        val = "打牌吧,回放码";
                        break;
                    case "130209":
                        val = "打牌吧,自动入桌";
                        break;
                    case "330026":
                        val = "[ffffff]提示[-]";
                        break;
                    case "330027":
                        val = "\n\n是否进入房间【xxxxx】";
                        break;
                    case "330028":
                        val = "[ffffff]进入房间[-]？";
                        break;



                }
            }
            return val;


        }

        //字符串的长度 中文按两个字符计算
        public int GetStringLength(string str)//返回字符串的长度
        {
            string realstr = string.Empty;
            // The negated class keeps characters in the 0x00–0xFF range and the listed punctuation
            // as they are and turns every other character into "aa", so each such character counts
            // as two. For example, "ab" plus one CJK character gives a length of 4.
            realstr = System.Text.RegularExpressions.Regex.Replace(str, "[^-\\x00-\\xff ~!@#$%&*()_+|\\={};:'\"/?.,<>]", "aa");
            return realstr.Length;
        }

        public bool CheckName(string name)
        {
            // Accepts one or more ASCII letters, digits, underscores or characters in the CJK
            // range 4E00–9FA5. An empty string or any space fails.
            string pattern = @"^[a-zA-Z0-9_\u4e00-\u9fa5]+$";
            var bres = System.Text.RegularExpressions.Regex.IsMatch(name, pattern);
            return bres;
        }

        public bool CheckCardStr(string cardid)
        {
            // An ID must be exactly 18 characters: 17 digits plus a check character that is a
            // digit or x/X.
            if (cardid.Length != 18)
            {
                return false;
            }

            // check isNum (first 17 digits)
            long iNum = 0;
            // The first 17 characters must parse as a number of at least 10^16, which rejects a
            // leading zero. The second parse, with x or X turned into 0, ensures the last
            // character is a digit or x.
            if (!long.TryParse(cardid.Remove(17), out iNum) ||
                iNum < System.Math.Pow(10, 16) ||
                !long.TryParse(cardid.Replace('x', '0').Replace('X', '0'), out iNum))
            {
                return false;
            }

            // check address code
            string iArea = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            // The first two digits must appear in the code list. Because the codes are separated
            // by x, two digits can only match a whole code.
            if (iArea.IndexOf(cardid.Remove(2)) == -1)
            {
                return false;
            }

            // check birthday
            string birthday = cardid.Substring(6, 8).Insert(6, "-").Insert(4, "-");
            System.DateTime time = new System.DateTime();
            if (!System.DateTime.TryParse(birthday, out time))
            {
                return false;
            }

            // check last code
            string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
            string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
            char[] Ai = cardid.Remove(17).ToCharArray();
            int iSum = 0;
            // Each of the first 17 digits is multiplied by its weight and the products are summed.
            // The remainder of the sum by 11 picks the expected check character: remainder 0
            // expects "1" and remainder 2 expects "x". The 18th character is lower-cased, so "X"
            // also matches.
            for (int i = 0; i < 17; i++)
            {
                iSum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
            }

            int tIndex = -1;
            System.Math.DivRem(iSum, 11, out tIndex);
            if (arrVarifyCode[tIndex] != cardid.Substring(17, 1).ToLower())
            {
                return false;//校验码验证
            }

            return true;//符合GB11643-1999标准
        }

        public string GameTypeString
        {
            get
            {
                string GameTypeString = string.Empty;
                // Maps the type of the current game id to a display name. Several types share one
                // name, and any type not listed returns an empty string.
                var yx = RenvoVio.BaseCom.GlobalVar.GetGameIdType(RenvoVio.BaseCom.GlobalVar.GAME_ID);
                switch (yx)
                {
                    case RenvoVio.BaseCom.GameId_Type.上海晃晃:
                    case RenvoVio.BaseCom.GameId_Type.上海晃晃_俱乐部:
                        GameTypeString = "黄骅麻将";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.孟村麻将:
                    case RenvoVio.BaseCom.GameId_Type.孟村麻将_房主付:
                        GameTypeString = "孟村麻将";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.盐山麻将_房主付:
                    case RenvoVio.BaseCom.GameId_Type.盐山麻将:
                        GameTypeString = "盐山麻将";
                        break;
                    case RenvoVio.BaseCom.GameId_Type.推倒胡:
                        GameTypeString = "推倒胡";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.沈阳麻将:
                    case RenvoVio.BaseCom.GameId_Type.沈阳麻将_房主付:
                        GameTypeString = "沈阳麻将";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.斗地主:
                        GameTypeString = "斗地主";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.尖子顶:
                        GameTypeString = "尖子顶";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.同花顺:
                        GameTypeString = "同花顺";
                        break;

                    case RenvoVio.BaseCom.GameId_Type.智勇对决:
                        GameTypeString = "智勇对决";
                        break;
                }

                return GameTypeString;
            }
        }



    }


}
