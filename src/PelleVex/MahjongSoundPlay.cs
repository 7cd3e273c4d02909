/*
 * Plays mahjong background music, effect sounds, per-character card and event voices and
 * fan-announcement voices by building numeric sound ids and passing them to GAAudioClipManager.
 * Instance keeps one object per GlobalVar.GAME_ID, picks a game-specific subclass, and replaces
 * the object when the game id changes. Init scans the manager's current sound dictionary, groups
 * card and event clips under eight-character string keys, and records the person codes it sees as
 * male or female. Until Init runs on the current object, PlayCardSound and PlayEventSound find no
 * keys and play nothing. Those two methods rebuild the same key from game type, category digit,
 * person code and card or event code, then pick one clip variant at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class MahjongSoundPlay
    {
        /// <summary>
        /// Game id that the cached instance was built for. It starts null, so the first Instance
        /// read with a non-null GAME_ID rebuilds the object.
        /// </summary>
        private static string currGameId;
        /// <summary>
        /// First three digits of every id built here. The ids are parsed to UInt32, so this leading
        /// '0' drops out of the number; for example "021200000" becomes 21200000.
        /// </summary>
        protected const string GAMETYPE = "021";
        protected const string BACKGROUNDSOUND = "2"; //背景音乐
        protected const string EFFECTSOUND = "3"; //游戏音效
        protected const string PERSONCARDSOUND = "4"; //人物牌音 
        protected const string EVENTSOUND = "5"; //人物事件音
        protected const string BAOFAN = "6"; //每个玩家特有的包番语音
        /// <summary>
        /// Card-voice clips grouped by key. The key is '0' plus the first seven digits of the clip
        /// id, that is "0214" + a two-digit person code + a two-digit card code. The list holds the
        /// variants that share that prefix.
        /// </summary>
        protected Dictionary<string, List<GAResAudioClip>> cardDictionary = new Dictionary<string, List<GAResAudioClip>>();
        /// <summary>
        /// Same layout as cardDictionary but for event voices, with keys starting "0215".
        /// </summary>
        protected Dictionary<string, List<GAResAudioClip>> eventDictionary = new Dictionary<string, List<GAResAudioClip>>();

        private static MahjongSoundPlay _instance;
        /// <summary>
        /// Created lazily for each game. A GAME_ID change discards the old object, and the new one
        /// starts with empty dictionaries, so Init has to be called again on it.
        /// </summary>
        public static MahjongSoundPlay Instance
        {
            get
            {
                if (currGameId != GlobalVar.GAME_ID)
                {
                    _instance = null;
                    currGameId = GlobalVar.GAME_ID;
                }

                if (_instance == null)
                {
                    // Picks the class from the game type. HZMJ, MA and any unlisted type share
                    // this base class, and the other listed types get subclasses.
                    switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                    {
                        case GameId_Type.HZMJ:
                        case GameId_Type.MA:
                            _instance = new MahjongSoundPlay();
                            break;
                        case GameId_Type.MENGCUN:
                        case GameId_Type.MENGCUN_LAICHENG:
                            _instance = new MengCunMahjongSoundPlay();
                            break;
                        case GameId_Type.YANSHAN:
                        case GameId_Type.YANSHAN_LAICHENG:
                            _instance = new YanShanMajongSoundPlay();
                            break;
                        case GameId_Type.TUIDAOHU:
                            _instance = new TuiDaoHuMahjongSoundPlay();
                            break;
                        default:
                            _instance = new MahjongSoundPlay();
                            break;
                    }
                }

                return _instance; 
            }
        }

        /// <summary>
        /// 初始化音效数据按类型建立声音字典
        /// </summary>
        public void Init()
        {
            // Reads the clips registered in the audio manager right now; only clips present at
            // this call are indexed.
            var dic = GAAudioClipManager.Instance._curSoundDict;
            // Clearing makes Init a full rebuild, so calling it again after the sound set changes
            // leaves no stale keys or duplicate clips.
            if (cardDictionary.Count > 0)
            {
                cardDictionary.Clear();
            }
            if (eventDictionary.Count > 0)
            {
                eventDictionary.Clear();
            }
            //创建性别List
            _manList = new List<string>();
            _womanList = new List<string>();

            //将音效按人物与相同牌面进行区分存储
            foreach (var item in dic.Values)
            {
                var itemid = item.id;
                string id = itemid.ToString();
                //出牌音效按相同牌面与人物区分保存
                if (id.IndexOf("214")== 0)
                {
                    // Trace: id 21401150 gives the prefix "2140115", and adding back the '0' makes
                    // the key "02140115". PlayCardSound builds the same string from person "01"
                    // and card "15". The trailing digit (0 here) is the variant number.
                    var key = id.Substring(0, 7);
                    key = "0" + key;
                    if (cardDictionary.ContainsKey(key))
                    {
                        // Clips are appended in dictionary iteration order, so a clip's position
                        // in the list need not match its variant digit. Playback uses only the
                        // list's Count.
                        cardDictionary[key].Add(item);
                    }
                    else
                    {
                        var list = new List<GAResAudioClip>();
                        list.Add(item);
                        cardDictionary.Add(key, list); 
                    }
                    //将性别人物归类存储
                    if (key[4] == '0')
                    {
                        var keyMan = key.Substring(4, 2);
                        if (!_manList.Contains(keyMan))
                        {
                            _manList.Add(keyMan);
                        }
                    }
                    if (key[4] == '1')
                    {
                        var keyWoman = key.Substring(4, 2);
                        if (!_womanList.Contains(keyWoman))
                        {
                            _womanList.Add(keyWoman);
                        }

                    }
                }
                //事件音效按相同事件与人物区分保存
                if (id.IndexOf("215") == 0)
                {
                    var key = id.Substring(0, 7);
                    key = "0" + key;
                    if (eventDictionary.ContainsKey(key))
                    {
                        eventDictionary[key].Add(item);
                    }
                    else
                    {
                        var list = new List<GAResAudioClip>();
                        list.Add(item);
                        eventDictionary.Add(key, list);
                    }
                    //将性别人物归类存储
                    if (key[4] == '0')
                    {
                        var keyMan = key.Substring(4, 2);
                        if (!_manList.Contains(keyMan))
                        {
                            _manList.Add(keyMan);
                        }
                    }
                    if (key[4] == '1')
                    {
                        var keyWoman = key.Substring(4, 2);
                        if (!_womanList.Contains(keyWoman))
                        {
                            _womanList.Add(keyWoman);
                        }

                    }
                }
            }
        } 

        /// <summary>
        /// 桌子内背景音乐
        /// </summary>
        public void PlayBackgroundSoundInTable()
        {
            //vv就是你播放的内容
            string vv = GAMETYPE + "2" + "00000";
            // Unlike PlayBackgroundSound, this starts the track without checking whether
            // background music is already playing. It uses the same id, "021200000".
            GAAudioClipManager.Instance.PlayBKSoundStart(UInt32.Parse(vv), true);
        }

        /// <summary>
        /// 块游戏内背景音乐
        /// </summary>
        public void PlayBackgroundSound()
        {
            //vv就是你播放的内容
            string vv = GAMETYPE + "2" + "00000";
            // Starting only when nothing is playing lets callers invoke this repeatedly without
            // issuing a second start.
            var isPlay = GAAudioClipManager.Instance.BkSoundIsPlay();
            if (!isPlay)
            {
                GAAudioClipManager.Instance.PlayBKSoundStart(UInt32.Parse(vv), true);
            }
        }
        /// <summary>
        /// 停止背景音乐
        /// </summary>
        public void StopBackgroundSound()
        {
            GAAudioClipManager.Instance.StopBKSound();
        }


        /// <summary>
        /// 一些游戏内音效的播放
        /// </summary>
        /// <param name="effectType">播放音效类型</param>
        public void PlayGameEffectSound(EffectType effectType)
        {
            string e = GetNumber(effectType);
            // Id layout is GAMETYPE + "3" + "00" + code + "0". For example, EffectType.Card maps
            // to "01", giving "021300010", which is played as 21300010.
            string vv = GAMETYPE + "3" + "00" + e + "0";
            GAAudioClipManager.Instance.PlaySoundStart(UInt32.Parse(vv), false);
            function_StopBackgroundSound_ios();
        }

        public void function_StopBackgroundSound_ios()
        {
        }


        /// <summary>
        /// 停止自摸音效声音
        /// </summary>
        public void StopZiMoEffectSound()
        {
            // "00250" is the effect layout with code "25", so this stops the same id that
            // StopEffectSound(EffectType.WinByOwnDrawButtonLight) would.
            string vv = GAMETYPE + "3" + "00250";
            GAAudioClipManager.Instance.StopSound(UInt32.Parse(vv));
            function_StopBackgroundSound_ios();
        }
        /// <summary>
        /// 停止远行者音效声音
        /// </summary>
        public void StopRunnerSound()
        {
            // Code "52" is EffectType.Runner's number in GetNumber, so this is equivalent to
            // StopEffectSound(EffectType.Runner).
            string vv = GAMETYPE + "3" + "00520";
            GAAudioClipManager.Instance.StopSound(UInt32.Parse(vv));
            function_StopBackgroundSound_ios();

        }

        /// <summary>
        /// 停止癞子转动计时器音效
        /// </summary>
        public void StopZlsTimerSound()
        {
            // Code "54" is EffectType.zlsTimer's number, so this stops the same id as
            // StopEffectSound(EffectType.zlsTimer).
            string vv = GAMETYPE + "3" + "00540";
            GAAudioClipManager.Instance.StopSound(UInt32.Parse(vv));
            function_StopBackgroundSound_ios();

        }


        /// <summary>
        /// 停止一些游戏内音效
        /// </summary>
        /// <param name="effectType">停止音效类型</param>
        public void StopEffectSound(EffectType effectType)
        {
            // Builds the id exactly as PlayGameEffectSound does, so a stop matches the sound
            // started for the same EffectType.
            string e = GetNumber(effectType);
            string vv = GAMETYPE + "3" + "00" + e + "0";
            GAAudioClipManager.Instance.StopSound(UInt32.Parse(vv));
            function_StopBackgroundSound_ios();
        }

        /// <summary>
        /// 流局
        /// </summary>
        /// <param name="cardCount"></param>
        public void PlayFlowBureauEffectSound(int cardCount)
        {
            //22表示流局时间线和马的动作
            const int audioCount = 22;
            // Counts down from 22. For example, cardCount 5 gives 17 and the id "021300017".
            int audioCountVar = audioCount - cardCount;
            string vv = GAMETYPE + "3" + "000" + audioCountVar;
            GAAudioClipManager.Instance.PlaySoundStart(UInt32.Parse(vv), false);
            function_StopBackgroundSound_ios();
        }

        /// <summary>
        /// 播放包番的语音
        /// </summary>
        /// <param name="fanName"></param>
        public virtual void PlayBaoFanSound(string fanName)
        {
            // Maps the Chinese fan name to a two-digit code. The method is virtual, so a
            // game-specific subclass can override it with its own mapping.
            string fanId = string.Empty;
            switch (fanName)
            {
                case "三边":
                    fanId = "00";
                    break;
                case "三砸":
                    fanId = "01";
                    break;
                case "三钻":
                    fanId = "02";
                    break;
                case "四边":
                    fanId = "03";
                    break;
                case "四砸":
                    fanId = "04";
                    break;
                case "四钻":
                    fanId = "05";
                    break;
                case "十三不靠":
                    fanId = "06";
                    break;
                case "二五八将":
                    fanId = "07";
                    break;
                case "边张":
                    fanId = "08";
                    break;
                case "单吊":
                    fanId = "09";
                    break;
                case "大小五":
                    fanId = "10";
                    break;
                case "底":
                    fanId = "11";
                    break;
                case "地胡":
                    fanId = "12";
                    break;
                case "断幺九":
                    fanId = "13";
                    break;
                case "够扇":
                    fanId = "14";
                    break;
                case "孤将":
                    fanId = "15";
                    break;
                case "混一色":
                    fanId = "16";
                    break;
                case "卡张":
                    fanId = "17";
                    break;
                case "卡五魁":
                    fanId = "18";
                    break;
                case "孤连六":
                    fanId = "19";
                    break;
                case "门清":
                    fanId = "20";
                    break;
                case "七对":
                    fanId = "21";
                    break;
                case "清一色":
                    fanId = "22";
                    break;
                case "缺门":
                    fanId = "23";
                    break;
                case "四归一":
                    fanId = "24";
                    break;
                case "天胡":
                    fanId = "25";
                    break;
                case "一边高":
                    fanId = "26";
                    break;
                case "一条龙":
                    fanId = "27";
                    break;
                case "中发白":
                    fanId = "28";
                    break;
            }
            // Id layout is GAMETYPE + "6" (the BAOFAN category) + "10" + code + "0". For example,
            // "清一色" maps to "22", giving "021610220".
            string vv = GAMETYPE + "610" + fanId + "0";
            GAAudioClipManager.Instance.PlaySoundStart(UInt32.Parse(vv), false);
           
        }

        #region 人物动作相关的方法

        /// <summary>
        /// 播放出牌的牌音
        /// </summary>
        /// <param name="cardNumber">出牌id</param>
        /// <param name="sex">性别</param>
        /// <param name="personNumber">用于表示性别的数字</param>
        public void PlayCardSound(string cardNumber,PersonSex sex, string personNumber)
        {
            // Rebuilds the key that Init stored: "021" + "4" + personNumber + cardNumber. It
            // matches only when personNumber and cardNumber are the two-digit codes found in the
            // clip ids.
            string cardKeys = GAMETYPE + "4" + personNumber + cardNumber;
            List<GAResAudioClip> cardList = null;
            if (cardDictionary.ContainsKey(cardKeys))
            {
                cardList = cardDictionary[cardKeys];
            }
            else
            {
                // With no clips under this key, which includes any call before Init, nothing is
                // played and no error is raised.
                return;
            }
            // Picks a variant from 0 to Count-1 and appends it as the last digit, so the variants
            // must be numbered from 0 without gaps. For example, three clips under "02140115" give
            // ids 21401150 to 21401152.
            int index = random.Next(0, cardList.Count);
            string vv = cardKeys + index;
            GAAudioClipManager.Instance.PlaySoundStart(UInt32.Parse(vv), false);
        }
        /// <summary>
        /// 播放人物事件音
        /// </summary>
        /// <param name="cardNumber">事件id</param>
        /// <param name="sex">性别</param>
        /// <param name="personNumber">用于表示性别的数字</param>
        public void PlayEventSound(string cardNumber, PersonSex sex, string personNumber)
        {
            // Same lookup and random variant choice as PlayCardSound, but over eventDictionary
            // with category "5".
            string cardKeys = GAMETYPE + "5" + personNumber + cardNumber;
            List<GAResAudioClip> cardList = null;
            if (eventDictionary.ContainsKey(cardKeys))
            {
                 cardList = eventDictionary[cardKeys];
            }
            else
            {
                return;
            }
            int index = random.Next(0, cardList.Count);
            string vv = cardKeys + index;
            GAAudioClipManager.Instance.PlaySoundStart(UInt32.Parse(vv), false);
        }

        #endregion
        /// <summary>
        /// 根据枚举取得音效文件编号
        /// </summary>
        /// <param name="effectType">枚举类型</param>
        /// <returns>返回音效文件编号</returns>
        private string GetNumber(EffectType effectType)
        {
            function_GetNumber_ios();
            // Enum members missing from this switch (StartLogo, Loading, WindowOpen, WindowClose)
            // return an empty string, and the caller's id then has two fewer digits.
            string result = string.Empty;
            //00-06未记录数据
            switch (effectType)
            {
                case EffectType.MatchPlayer:
                    result = "00";
                    break;
                case EffectType.Card:
                    result = "01";
                    break;
                case EffectType.MingPianSlider:
                    result = "02";
                    break;
                case EffectType.ZuoPaoTip:
                    result = "03";
                    break;
                case EffectType.TiaoFuShow:
                    result = "04";
                    break;
                case EffectType.SendCard:
                    result = "05";
                    break;
                case EffectType.ArrangementCard:
                    result = "06";
                    break;
                case EffectType.DrawAcard:
                    result = "07";
                    break;
                case EffectType.TheCardsLow:
                    result = "08";
                    break;
                case EffectType.TheCardsHight:
                    result = "09";
                    break;
                case EffectType.EventButtonShow:
                    result = "10";
                    break;
                case EffectType.EventAnimation:
                    result = "11";
                    break;
                case EffectType.TimerTip:
                    result = "12";
                    break;
                case EffectType.HuPaiDianPaoLight:
                    result = "23";
                    break;
                case EffectType.HuPaiLightnight:
                    result = "24";
                    break;
                case EffectType.WinByOwnDrawButtonLight:
                    result = "25";
                    break;
                case EffectType.WinByOwnDrawButtonBoom:
                    result = "26";
                    break;
                case EffectType.WinByOwnDrawShowCard:
                    result = "27";
                    break;
                case EffectType.PushCard:
                    result = "28";
                    break;
                case EffectType.Win:
                    result = "29";
                    break;
                case EffectType.FlowBureau:
                    result = "30";
                    break;
                case EffectType.SettlementTitleCardShape:
                    result = "31";
                    break;
                case EffectType.FanXing:
                    result = "32";
                    break;
                case EffectType.HeJi:
                    result = "33";
                    break;
                case EffectType.Seal:
                    result = "34";
                    break;
                case EffectType.SettlementMingPai:
                    result = "35";
                    break;
                case EffectType.SettlementNumber:
                    result = "36";
                    break;
                case EffectType.SettlementGold:
                    result = "37";
                    break;
                case EffectType.LuckBoxInTable:
                    result = "38";
                    break;
                case EffectType.LuckBoxOpen:
                    result = "39";
                    break;
                case EffectType.LuckBoxTiaoFuOpen:
                    result = "40";
                    break;
                case EffectType.LuckBoxCarbDown:
                    result = "41";
                    break;
                case EffectType.RunnerRotation:
                    result = "42";
                    break;
                case EffectType.RunnerOver:
                    result = "43";
                    break;
                case EffectType.OpenDoor:
                    result = "44";
                    break;
                case EffectType.OpenZuoPaoTiWindow:
                    result = "45";
                    break;
                case EffectType.Button:
                    result = "46";
                    break;
                case EffectType.UsedCard:
                    result = "47";
                    break;
                case EffectType.CardSort:
                    result = "48";
                    break;
                case EffectType.CardSortMore:
                    result = "49";
                    break;
                case EffectType.PengCardDown:
                    result = "50";
                    break;
                case EffectType.ZiMoFire:
                    result = "51";
                    break;
                case EffectType.Runner:
                    result = "52";
                    break;
                case EffectType.Fire:
                    result = "53";
                    break;
                case EffectType.zlsTimer:
                    result = "54";
                    break;
                case EffectType.AddGold:
                    result = "61";
                    break;


            }
            return result;
        }

        public void function_GetNumber_ios()
        {
        }

        /// <summary>
        /// Exposed through read-only properties, but callers receive the list objects themselves,
        /// which Init replaces rather than clears.
        /// </summary>
        private List<string> _manList;
        public List<string> ManList
        {
            get
            {
                return _manList;
            }
        }
        private List<string> _womanList;
        public List<string> WomanList
        {
            get
            {
                return _womanList;
            }
        }


        public void StopCurGameSound()
        {
            // Walks every clip registered in the audio manager, not just the ones in this class's
            // dictionaries. It stops each clip that has a loaded clip and an AudioSource found for
            // it.
            foreach (var var in GAAudioClipManager.Instance._curSoundDict.Values)
            {
                if (var._audioClipVar != null)
                {
                    UnityEngine.AudioSource a = GAUnitySound.Func_GetAudioSource(var._audioClipVar);
                    if (a != null)
                        var.Func_PlaySoundStop();
                }
            }
        }

        /// <summary>
        /// Static, so all instances, subclasses included, share one generator, and it is not
        /// reseeded when Instance builds a new object.
        /// </summary>
        private static System.Random random = new System.Random();

        /// <summary>
        /// Sound ids come from GetNumber's switch, not from these ordinal values, so reordering the
        /// members does not change which sound plays.
        /// </summary>
        public enum EffectType
        {
            StartLogo, //开机Logo
            Loading,  //Loading加载界面声音
            Button,  //游戏内按钮声音
            WindowOpen, //窗口开启声音
            WindowClose, //窗口关闭声音
            MatchPlayer, //匹配玩家
            Card,//出牌
            MingPianSlider,
            ZuoPaoTip,  //左跑提示
            TiaoFuShow,  //调幅界面部分表现音效
            SendCard,  //发牌
            ArrangementCard,//整理手牌
            DrawAcard, //摸牌
            TheCardsLow,//桌子牌面低
            TheCardsHight, //桌子牌面高
            EventButtonShow,//碰杠胡过按钮出来时表现音效
            EventAnimation,// 碰杠胡过动画时表现音效
            TimerTip, //计时器提示
            HuPaiDianPaoLight,//点炮胡牌时候牌光闪烁的表现音效
            HuPaiLightnight,//胡牌时候牌光闪烁的时候的表现音效
            WinByOwnDrawButtonLight,//自摸光点出现的表现音效
            WinByOwnDrawButtonBoom,//自摸光点消失时的表现音效
            WinByOwnDrawShowCard,//自摸胡后麻将牌的开牌表现音效
            PushCard,//推牌表现音效
            Win,//胡牌细节动画播放音效
            FlowBureau,//流局
            SettlementTitleCardShape,//显示排型时的音效
            FanXing,//点番型动画进行时的音效
            HeJi,//对齐动画进行时的音效
            Seal,//结算动画与封条的音效
            SettlementMingPai,//创建明牌的音效
            SettlementNumber,//结算数字滚动动画播放时的音效
            SettlementGold,//结算共享金豆出现动画播放时的音效
            LuckBoxInTable,//桌子上的转运箱有关音效
            LuckBoxOpen,//打开转运箱时的音效
            LuckBoxTiaoFuOpen,//转运箱调幅动画开启时的音效
            LuckBoxCarbDown,//转运箱调幅动画中碳最后落下的音效
            RunnerRotation,//转动轮子时的音效（远行者骑转牙是为线圈飞行有在该中加音效）
            RunnerOver,//轮子转完的音效
            OpenDoor,//开门的音效
            OpenZuoPaoTiWindow,//打开左跑提和查看剩余牌的窗口时的音效
            UsedCard,//出牌堆的牌翻出的音效
            CardSort,//理牌的音效
            CardSortMore,//理牌重叠的后半个音效
            PengCardDown,//碰牌落在桌子上的音效
            ZiMoFire,//自摸胡拿火球的音效
            Runner,//远行者转动音效
            Fire,//查水表转动音效
            zlsTimer,//癞子玩法转动音效
            AddGold,//加钱飞速增长的音效
        }
    }
}
