/*
 * Builds numeric audio ids for one card game's sounds and plays them through the shared audio clip
 * manager. Each id is put together as a digit string that starts with the game code and a category
 * digit, then parsed to uint, which drops the leading zero. Func_Init groups the loaded clips by
 * their id minus its last digit, so voice lines can pick a random variant. A card play first
 * sounds an optional quick effect. Coroutines hosted on Main.instance then play a voiced line and
 * finally a low-card warning, each delayed by the length of the sound before it.
 */
using VelneRel;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;

namespace VeltaVia
{
    /// <summary>
    /// 加载找个游戏音效助手 @ gametype 025
    /// </summary>
    public class GAJzdSoundHelper
    {
        /// <summary>
        /// 游戏id
        /// </summary>
        const string GAMETYPE = "025";
        /// <summary>
        /// 插入音效类型
        /// </summary>
        const string INSTERTING = "1";
        /// <summary>
        /// 背景音效类型
        /// </summary>
        const string BACKGROUNDSOUND = "2";

        /// <summary>
        /// 背景音效索引@普通背景音效 index
        /// </summary>
        const string BGSOUNDINDEX = "0";
        /// <summary>
        /// 背景音效索引@独孤求败背景音效index
        /// </summary>
        const string SPECIALBGSOUNDINDEX = "1";
        /*独孤求败背景音乐特殊处理*/

        /// <summary>
        /// 环境音效类型
        /// </summary>
        const string ENVIRONMENTALSOUND = "3";
        /// <summary>
        /// 环境音效索引@一秒倒计时计时
        /// </summary>
        const string ENVIRONMENTALSOUNDINDEX = "0";
        /// <summary>
        /// 效果音效类别
        /// </summary>
        const string EFFECTSOUND = "4";
        /// <summary>
        /// 角色动画特效音效@单人类型
        /// </summary>
        const string PERSONSOUNDSINGLE = "5";
        /// <summary>
        /// 角色动画特效音效@双人类型
        /// </summary>
        const string PERSONSOUNDPAIR = "6";
        /// <summary>
        /// 角色动画特效音效@牌型出牌类型
        /// </summary>
        const string PERSONSOUNDPLAYCARD = "7";

        /// <summary>
        /// 随机数
        /// </summary>
        System.Random randomVar = new System.Random();

        /// <summary>
        /// Maps an eight-character key to every loaded clip that shares it. The key is the clip id
        /// string minus its last digit, with the leading zero restored. The size of each list sets
        /// how many variants a voice key can choose from.
        /// </summary>
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PelleVex.GAResAudioClip>> soundDictionaryVar =
          new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PelleVex.GAResAudioClip>>();

        private static GAJzdSoundHelper _singleton = null;

        private GAJzdSoundHelper()
        {
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static GAJzdSoundHelper instance
        {

            get
            {
                // Created on first access. The private constructor makes this the only way to get
                // an instance.
                if (_singleton == null)
                {
                    _singleton = new GAJzdSoundHelper();
                }
                return _singleton;
            }
        }

        /// <summary>
        /// 初始化音效分类的200组音效
        /// </summary>
        public void Func_Init()
        {
            // Must run after the manager's sound dictionary is loaded, and again whenever that
            // dictionary changes, because the grouping is rebuilt from scratch each time.
            System.Collections.Generic.Dictionary<uint, PelleVex.GAResAudioClip> clipDictionary =
              PelleVex.GAAudioClipManager.Instance._curSoundDict;
            if (soundDictionaryVar.Count > 0)
                soundDictionaryVar.Clear();
            foreach (PelleVex.GAResAudioClip clip in clipDictionary.Values)
            {
                int id = clip.id;
                string idstr = id.ToString();

                // Assumes ids of at least seven digits, since Substring throws on shorter ones.
                // Example: clip id 25712190 gives 2571219, and the prefixed 0 makes it 02571219,
                // the same key Func_PlayHeroSoundEffect builds before it appends the variant
                // digit.
                string key = idstr.Substring(0, 7);
                key = "0" + key;
                bool isExist = soundDictionaryVar.ContainsKey(key);
                if (isExist)
                {
                    soundDictionaryVar[key].Add(clip);
                }
                else
                {
                    System.Collections.Generic.List<PelleVex.GAResAudioClip> cliplist =
                      new System.Collections.Generic.List<PelleVex.GAResAudioClip>();
                    cliplist.Add(clip);
                    soundDictionaryVar.Add(key, cliplist);
                }

            }
        }

        /// <summary>
        /// 播放背景音乐@target 025 param 背景音效id 1 ，背景音效index 2 0 ，格式 0252 0 0000 ，0252 1 0000
        /// </summary>
        /// <param name="isSpeCial">是否为独孤求败音乐</param>
        public void Func_PlayBgMusic(bool isSpeCial = false)
        {
            string BgSoundIndex = isSpeCial ? SPECIALBGSOUNDINDEX : BGSOUNDINDEX;
            // Example: normal music gives 025200000 and the special track gives 025210000, parsed
            // to 25200000 and 25210000. The playing check takes the parsed number as a string, so
            // it has no leading zero.
            string IDBkSound = GAMETYPE + BACKGROUNDSOUND + BgSoundIndex + "0" + "000";
            bool isPlaying = PelleVex.GAAudioClipManager.Instance.BkSoundIsPlay(uint.Parse(IDBkSound).ToString());
            // Skipping when the track is already playing keeps repeated calls from restarting it.
            if (!isPlaying)
            {
                PelleVex.GAAudioClipManager.Instance.PlayBKSoundStart(uint.Parse(IDBkSound), true);
            }
        }

        /// <summary>
        /// 关闭掼蛋背景音乐
        /// </summary>
        public void Func_StopDdzBkMusic()
        {
            PelleVex.GAAudioClipManager.Instance.StopBKSound();
        }

        /// <summary>
        /// 播放音效@target 025 param 音效id 4，音效index index 0000 格式 0254 index 0000
        /// </summary>
        /// <param name="index">音效index</param>
        /// <returns>音效时间长度</returns>
        public float Func_PlayEffectSound(string index)
        {
            float length = 0f;
            // Index is expected to be two digits; for 03 the id is 025403000, played once without
            // looping. The returned length lets callers delay the next sound until this one ends.
            string IDSound = GAMETYPE + EFFECTSOUND + index + "000";
            PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(IDSound), false);
            length = PelleVex.GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(IDSound));
            return length;
        }
        /// <summary>
        /// 停止播放效果音效
        /// </summary>
        /// <param name="index">关闭音效index</param>
        public void Func_StopEffectSound(string index)
        {
            string IDSound = GAMETYPE + EFFECTSOUND + index + "000";
            PelleVex.GAAudioClipManager.Instance.StopSound(uint.Parse(IDSound));
        }

        /// <summary>
        /// 播放角色动画特效音效 带动画播放@target 025 param 音效 ，角色性别，角色位置,音效名称
        /// </summary>
        /// <param name="site">位置</param>
        /// <param name="index">index</param> 
        /// <param name="haction">动作枚举</param>
        /// <returns>时长</returns>
        public float Func_PlayHeroSoundEffect(int site, string index, HeroAction haction)
        {
            float length = 0f;
            length = Func_PlayHeroSoundEffect(site, index);
            return length;
        }

        /// <summary>
        /// 播放角色动画特效音效@target 025 param 7 + 角色性别 + 角色位置 + 音效名称
        /// </summary>
        /// <param name="site">位置</param>
        /// <param name="index">索引</param> 
        /// <returns>时长</returns>
        public float Func_PlayHeroSoundEffect(int site, string index)
        {
            float length = 0f;
            int soundindex = 0;
            int userSex = 0;
            userSex = Func_GetUserSexBySite(site);
            // Key layout is game code, 7, sex digit, seat, index. Example: seat 2 with sex digit 1
            // and index 19 gives 02571219. A random variant from 0 to the group's clip count minus
            // one is then appended, e.g. 025712190.
            string soundkey = GAMETYPE + PERSONSOUNDPLAYCARD + userSex + site + index;
            // A group that is not in the dictionary counts as one clip, so the variant is then
            // always 0.
            soundindex = randomVar.Next(0, Func_ResAudioClipListCount(soundkey));
            soundkey += soundindex;
            PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(soundkey), false);
            length = PelleVex.GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(soundkey));
            return length;
        }

        /// <summary>
        /// 根据牌型获取快速出牌音效第一波
        /// </summary>
        /// <param name="hvalue">牌型参数</param>
        /// <returns>index</returns>
        string Func_GetPlayCardSoundFirstByCardType(int hvalue)
        {
            string soundname = string.Empty;
            // Maps card type to the quick play effect: 0, 1 and 9 give 03; 2, 3 and 10 give 12; 4,
            // 5 and 7 give 15; 6 gives 13. Type 8 and any other value give an empty name, meaning
            // no quick effect.
            if ((hvalue >= 0 && hvalue < 2) || hvalue == 9)
            {
                soundname = "03";
            }
            else if (hvalue >= 2 && hvalue < 4)
            {
                soundname = "12";
            }
            else if ((hvalue >= 4 && hvalue < 6) || hvalue == 7)
            {
                soundname = "15";
            }
            else if (hvalue == 6)
            {
                soundname = "13";
            }
            else if (hvalue == 8)//没吆喝
            {
                soundname = string.Empty;
            }
            else if (hvalue == 10)
            {
                soundname = "12";
            }
            return soundname;
        }

        /// <summary>
        /// 播放出牌音效                                     
        /// </summary>
        /// <param name="hvalue">特殊牌型定义@0062</param>
        /// <param name="nFirstCardid">首出牌id</param>
        /// <param name="usite">位置</param>
        /// <param name="isfristsite">是否首家出牌，只有首家出了顺子，三连对需要表示顺子</param>
        public void Func_PlayCardSound(int hvalue, int nFirstCardid, int usite, bool isfristsite)
        {
            float length = 0f;
            string soundname = Func_GetPlayCardSoundFirstByCardType(hvalue);//快速出牌声  

            // With no quick effect the length stays 0, so the voiced line follows without waiting.
            if (!string.IsNullOrEmpty(soundname))
            {
                length = Func_PlayEffectSound(soundname);//播放快速出牌声音  
            }
            else
            {
                length = 0f;
            }

            // This class is not a MonoBehaviour, so the delayed second stage runs as a coroutine
            // on Main.instance.
            Main.instance.StartCoroutine(Func_PlayCardSoudSecond(hvalue, usite, nFirstCardid, isfristsite, length));
        }

        /// <summary>
        /// 快速出牌牌型对应播放第二波特效音效    
        /// </summary>
        /// <param name="hvalue">牌型</param>
        /// <param name="usite">位置</param>
        /// <param name="nFirstCardid">牌id</param>
        /// <param name="length">音效时长</param>    
        /// <param name="isfristsite">是否首家出牌</param>	
        /// <returns>时长</returns>
        System.Collections.IEnumerator Func_PlayCardSoudSecond(int hvalue, int usite, int nFirstCardid, bool isfristsite, float length)
        {
            // Waits for the quick effect to finish so the voiced line does not overlap it.
            yield return new UnityEngine.WaitForSeconds(length);//延时播放     
            int userSex = 0;
            userSex = Func_GetUserSexBySite(usite);
            bool isGuanPai = false;
            // Types 2 and 3 that follow another player's play are treated as beating the previous
            // play, and only the generic "19" line is spoken before the low-card warning.
            if (hvalue > 1 && hvalue < 4 && !isfristsite)//管牌
            {
                isGuanPai = true;
            }
            if (isGuanPai)
            {
                float guanLen = Func_PlayHeroSoundEffect(usite, "19", HeroAction.GuanPai);
                Main.instance.StartCoroutine(Func_PlayCardSoundWarning(guanLen, usite));
            }
            else
            {
                float soundlen = 0f;
                // Types 0 and 1 voice the card itself, using the seat's single or pair line keyed
                // by the first card id. For example, a single 7 uses index 07.
                if (hvalue == 0)//单牌，不需要判断时候管牌，上面已经判断
                {
                    soundlen = Func_PlaySingleCardSound(usite, nFirstCardid);
                }
                else if (hvalue == 1)//对牌，不需要判断时候管牌，上面已经判断
                {
                    soundlen = Func_PlayPairCardSound(usite, nFirstCardid);
                }
                else if (hvalue == 2)
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "09", HeroAction.Shunzi);
                }
                else if (hvalue == 3)
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "23", HeroAction.Deauflt);
                }
                else if (hvalue == 4)
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "17", HeroAction.Zhadan);
                }
                else if (hvalue == 5)
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "34", HeroAction.Hong);
                }
                else if (hvalue == 6)
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "27", HeroAction.Wangzha);
                }
                else if (hvalue == 7)//5组红桃
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "32", HeroAction.DuiHong5);
                }
                else if (hvalue == 8)//没吆喝
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "18", HeroAction.Buyao);
                }
                else if (hvalue == 9)//4组红桃
                {
                    soundlen = Func_PlayHeroSoundEffect(usite, "31", HeroAction.DuiHong4);
                }
                else if (hvalue == 10)
                {
                    GameId_Type play_id = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
                    if (play_id == GameId_Type.DdzSiChuan_HuangShi)
                    {
                        soundlen = Func_PlayHeroSoundEffect(usite, "09", HeroAction.Shunzi);
                    }
                    else
                        soundlen = Func_PlayHeroSoundEffect(usite, "29", HeroAction.JianZiDing);
                }
                else
                {
                    soundlen = 0f;
                }

                // Type 8 plays only its voice line and skips the warning. Every other type,
                // including unknown ones with zero length, schedules the remaining-card check
                // after its line.
                if (hvalue != 8)
                {

                    Main.instance.StartCoroutine(Func_PlayCardSoundWarning(soundlen, usite));
                }
            }
        }

        /// <summary>
        /// 播放单牌玩家的提示音效
        /// </summary>
        /// <param name="len">单牌时长</param>
        /// <param name="site">位置</param>
        /// <returns>时长</returns>
        System.Collections.IEnumerator Func_PlayCardSoundWarning(float len, int site)
        {
            yield return new UnityEngine.WaitForSeconds(len);//延时播放          
            // The card count is read after the delay, so it reflects the proxy's state when the
            // voiced line ends rather than when the card was played.
            GAJzdDeskProxy deskproxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            Func_GetBaojingSound(deskproxy.cardNum[site], site);//判断是否报警音
        }

        /// <summary>
        /// 播放单牌音效@target 025 param 5 ,性别,出牌位置,5-15@打牌的id,0区分插入音效和story音效
        /// </summary>
        /// <param name="cardid"> 牌的id</param>
        /// <param name="site">音效位置</param>
        /// <returns>时长</returns>
        float Func_PlaySingleCardSound(int site, int cardid)
        {
            float length = 0f;
            int soundindex = 0;
            int userSex = 0;
            userSex = Func_GetUserSexBySite(site);
            // Key is game code, 5, sex digit, seat, two-digit card id. Example: sex digit 1, seat
            // 3, card 7 gives 02551307; a variant digit such as 0 then gives 25513070 once parsed.
            string soundkey = GAMETYPE + PERSONSOUNDSINGLE + userSex + site + Func_GetCardSoundIndex(cardid, false);
            soundindex = randomVar.Next(0, Func_ResAudioClipListCount(soundkey));
            soundkey += soundindex;
            PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(soundkey), false);
            length = PelleVex.GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(soundkey));
            return length;
        }

        /// <summary>
        /// 获取牌音效key
        /// </summary>
        /// <param name="id">id 范围@5-21</param>
        /// <param name="ispair">true 对牌</param>
        /// <returns>key</returns>
        string Func_GetCardSoundIndex(int id, bool ispair)
        {
            string returnvalue = string.Empty;
            // For pairs with ids above 15, the key gets no card digits at all.
            if (ispair && id > 15)//对牌不会出天王
            {
                return string.Empty;
            }
            returnvalue = string.Empty;
            // Ids below 10 get a leading zero so each id takes two characters: 7 becomes 07, while
            // 12 stays 12.
            returnvalue = id < 10 ? "0" + id : id.ToString();
            return returnvalue;
        }

        /// <summary>
        /// 播放对牌@target 025 param 6 ,性别,出牌位置,5-15@对牌的id,0区分插入音效和story音效
        /// </summary>
        /// <param name="cardid">牌id</param>
        /// <param name="site">音效位置</param>
        /// <returns>时长</returns>
        float Func_PlayPairCardSound(int site, int cardid)
        {
            float length = 0f;
            int soundindex = 0;
            int userSex = 0;
            userSex = Func_GetUserSexBySite(site);
            // Same layout as the single-card key but with category 6. For example, sex digit 0,
            // seat 1, card 12 gives 02560112 before the variant digit.
            string soundkey = GAMETYPE + PERSONSOUNDPAIR + userSex + site + Func_GetCardSoundIndex(cardid, true);
            soundindex = randomVar.Next(0, Func_ResAudioClipListCount(soundkey));
            soundkey += soundindex;
            PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(soundkey), false);
            length = PelleVex.GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(soundkey));
            return length;
        }

        /// <summary>
        /// 根据位置获取性别
        /// </summary>
        /// <param name="site">位置</param>
        /// <returns>性别</returns>
        int Func_GetUserSexBySite(int site)
        {

            // The result is the sex digit used in every sound key. For the local seat 0, a stored
            // sex of 1 maps to 0 and any other value maps to 1.
            int userSex = 0;
            if (site == 0)
            {
                int sex = MyTableInfo.m_gmember.userSex;
                if (sex == 1)
                {
                    userSex = 0;
                }
                else
                {
                    userSex = 1;
                }
            }
            else
            {
                // Other seats read the table's player: 1 becomes 0, 2 becomes 1, and any other
                // value is used as stored. With no table the result stays 0.
                GameTable table = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
                if (table != null)
                {
                    TableSite tsite = table.GetTableSiteByDSite(site);
                    userSex = tsite.m_player.userSex;
                    if (tsite.m_player.userSex == 1)
                    {
                        userSex = 0;
                    }
                    else if (tsite.m_player.userSex == 2)
                    {
                        userSex = 1;
                    }
                }
            }
            return userSex;
        }

        /// <summary>
        /// 报警音效@target 025 param 角色性别 + 角色位置 + 音效名称索引id
        /// </summary>
        /// <param name="csize">牌数量</param>
        /// <param name="usite">角色位置</param>
        void Func_GetBaojingSound(int csize, int usite)
        {
            int soundIndex = 0;
            string runespeed = string.Empty;
            if (csize > 0 && csize < 4) //1 2 3 报警
            {
                if (csize == 3)
                {
                    soundIndex = 22;
                }
                else if (csize == 2)
                {
                    soundIndex = 21;
                }
                else if (csize == 1)
                {
                    soundIndex = 20;
                }
                // Label text for the seat, meaning roughly "only N cards left".
                runespeed = "就剩" + csize + "张了";
                Func_PlayHeroSoundEffect(usite, soundIndex.ToString(), HeroAction.Baojing);
                PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorshowbaojingdeng", new VelneRel.GADeskInfo(usite, true));
                PelleVex.GameFacade.Instance.SendNotification("JzdMenuMediatorshowintertinglabel", new VelneRel.HeroInfo(usite, runespeed));
            }
            else
            {
                // Zero cards, or four and more, send the same notification with false, which turns
                // the seat's warning display off.
                PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorshowbaojingdeng", new VelneRel.GADeskInfo(usite, false));
            }
        }

        /// <summary>
        /// 播放插入音效@target 025 param 1 插入(请先、春天、打飞机、结算输赢、头游、一游、好牌、好牌型、德中常规特效) + 角色性别 + 角色位置 + 音效名称
        /// </summary>
        /// <param name="index">音效name</param>
        /// <param name="site">播放位置</param> 
        public void Func_PlayInsterTingSound(string index, int site)
        {
            int userSex = 0;
            userSex = Func_GetUserSexBySite(site);
            // Index needs at least five characters. The first three are kept, and characters 3 and
            // 4 are dropped. In their place go the sex digit and the value GAPokerManager returns
            // for that sex and seat, followed by everything from character 5 on.
            string indexone = index.Substring(0, 3);
            string indextwo = index.Substring(5);
            string soundkey = indexone + userSex + GAPokerManager.instance.Func_GetSiteSoundBySex(userSex, site) + indextwo;
            PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(soundkey), false);
        }

        /// <summary>
        /// 播放时钟音效@target 025 param 效果音效 + 时钟音效索引
        /// </summary>
        /// <param name="isPlay">播放或者停止</param>

        public void Func_PlayeClockSound(bool isPlay)
        {
            // The clock id is 025414000, parsed to 25414000. Stopping uses the same id, so it ends
            // the clip this method started.
            string IDSound = GAMETYPE + EFFECTSOUND + "14" + "000";
            if (isPlay)
            {
                PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(IDSound), false);
            }
            else
            {
                PelleVex.GAAudioClipManager.Instance.StopSound(uint.Parse(IDSound));
            }
        }
        /// <summary>
        /// 根据key获取音效个数
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>音效个数</returns>
        int Func_ResAudioClipListCount(string key)
        {
            int setnum = 0;
            System.Collections.Generic.List<PelleVex.GAResAudioClip> currentlist = null;
            // Returns the number of clips grouped under the key. It returns 1 when Func_Init has
            // not run or the key is absent, so Random.Next(0, count) always gets a valid range.
            if (soundDictionaryVar != null && soundDictionaryVar.Count > 0 && soundDictionaryVar.ContainsKey(key))
            {
                currentlist = soundDictionaryVar[key];
                setnum = currentlist.Count;
            }
            else
            {
                setnum = 1;
            }
            return setnum;
        }
    }
}
