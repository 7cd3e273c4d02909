/*
 * Turns game events into numeric audio clip ids and plays them through GAAudioClipManager for game
 * code "023". Each id is built as a string and parsed to uint. It is the game code, a category
 * digit, and then either an index with "000" or, for voices, a sex digit, a seat part from
 * GAPokerManager, an index and a random variant digit. Variant counts come from the table
 * Func_Init builds out of the manager's loaded clips, so Func_Init should run before any voice
 * plays. A played card first gets an effect chosen by card type, then a voice after that clip's
 * length, then a low-card warning read from the desk proxy, each on coroutines run by
 * Main.instance.
 */
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace VelneRel
{
	public class GADdzSoundHelper
	{

        private const string GAMETYPE = "023";//斗地主

        //插入声
        private const string INSTERTING = "1";
        //背景声
        private const string BACKGROUNDSOUND = "2";
        /// <summary>
        /// Index after the background category; with "000" appended the text is "02320000", parsed
        /// as 2320000.
        /// </summary>
        private const string BGSOUNDINDEX = "0";
        //环境声
        private const string ENVIRONMENTALSOUND = "3";
        private const string ENVIRONMENTALSOUNDINDEX = "0";
        //特效声
        private const string EFFECTSOUND = "4";
        //人声
        private const string PERSONSOUNDSINGLE = "5";
        /// <summary>
        /// Category digits sit right after "023" in each id: 5, 6, 9 and 7 select the voice groups
        /// used by the single, pair, three-card and general play-card voice methods below.
        /// </summary>
        private const string PERSONSOUNDPAIR = "6";
        private const string PERSONSOUNTHREE = "9";
        private const string PERSONSOUNDPLAYCARD = "7";
        
        /// <summary>
        /// 音效字典数据
        /// </summary>
        private Dictionary<string, List<GAResAudioClip>> soundDictionary;
        /// <summary>
        /// Picks which recorded variant of a voice line is appended as the final digit; shared by
        /// every voice call.
        /// </summary>
        private System.Random random;

        /// <summary>
        /// Held in a static field, so the variant table built by Func_Init stays until Func_Init
        /// runs again.
        /// </summary>
        private static GADdzSoundHelper _singleton = null;		

        private GADdzSoundHelper()
        {
            this.soundDictionary = new Dictionary<string, List<GAResAudioClip>>();
            this.random = new System.Random();
        }

        /// <summary>
        /// Creates the helper on first access; every later access returns the same object.
        /// </summary>
        public static GADdzSoundHelper instance
        {
            get
            {
                if (_singleton == null)
                {
                    _singleton = new GADdzSoundHelper();
                }
                return _singleton;
            }
        }
        #region 音效播放
        /// <summary>
        /// 游戏音效初始化
        /// </summary>
        public void Func_Init()
        {
            // Reads the manager's current clip table, so that table must already be filled; the
            // grouping below is cleared and rebuilt on each call.
            Dictionary<uint, GAResAudioClip> dic = GAAudioClipManager.Instance._curSoundDict;
            if (soundDictionary.Count > 0)
            {
                soundDictionary.Clear();
            }
            foreach (GAResAudioClip item in dic.Values)
            {
                int gid = item.id;
                string key = gid.ToString();
                // Groups clips by their id without its last digit. The decimal text has lost the
                // leading zero that uint.Parse drops from "023…" ids, so the "0" is put back after
                // cutting to seven digits. Id 23750012 gives "2375001", which becomes key
                // "02375001", and ids 23750010 through 23750019 share that list. Ids shorter than
                // seven digits make Substring throw.
                key = key.Substring(0, 7);
                key = "0" + key;
                if (soundDictionary.ContainsKey(key))
                {
                    soundDictionary[key].Add(item);
                }
                else
                {
                    List<GAResAudioClip> lt = new List<GAResAudioClip>();
                    lt.Add(item);
                    soundDictionary.Add(key, lt);
                }
            }
        }
        /// <summary>
        /// 播放背景音乐声
        /// </summary>
        public void Func_PlayBgMusic()
        {
            // Builds 2320000 and starts it looped only when no background clip is playing, so
            // repeated calls do not restart it.
            string index = GAMETYPE + BACKGROUNDSOUND + BGSOUNDINDEX + "000";
            bool isBk = GAAudioClipManager.Instance.BkSoundIsPlay();
            if (!isBk)
            {
                GAAudioClipManager.Instance.PlayBKSoundStart(uint.Parse(index), true);
            }

        }

        /// <summary>
        /// 关闭背景声
        /// </summary>
        public void Func_StopDdzBkMusic()
        {
            GAAudioClipManager.Instance.StopBKSound();
        }        

        /// <summary>
        /// Effect ids are "0234" + index + "000", so index "03" gives 23403000. The returned clip
        /// length is what callers wait before the next sound.
        /// </summary>
        public float Func_PlayEffectSound(string index)
        {
            float lengthtime = 0f;
            string s_index = GAMETYPE + EFFECTSOUND + index + "000";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(s_index), false);
            lengthtime = GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(s_index));
            return lengthtime;
        }

        /// <summary>
        /// Stops the clip whose id Func_PlayEffectSound builds for the same index.
        /// </summary>
        public void Func_StopEffectSound(string index)
        {
            string s_index = GAMETYPE + EFFECTSOUND + index + "000";
            GAAudioClipManager.Instance.StopSound(uint.Parse(s_index));
        }

        /// <summary>
        /// Voice key is "0237", the sex digit, the seat part, index and a random variant digit
        /// below the number of clips grouped under that prefix. With three grouped variants, 0, 1
        /// or 2 is appended.
        /// </summary>
        public float Func_PlayHeroSoundEffect(int site, string index, HeroAction haction)
        {
            float lengthtime = 0f;
            int sound_count = 0;
            int sex = 0;
            string s_index = string.Empty;
            sex = Func_GetUserSexBySite(site);
            s_index = GAMETYPE + PERSONSOUNDPLAYCARD + sex + GAPokerManager.instance.Func_GetSiteSoundBySex(sex, site) + index;
            sound_count = random.Next(0, ResAudioClipListCount(s_index));
            s_index = s_index + sound_count;
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(s_index), false);
            lengthtime = GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(s_index));
            return lengthtime;
        }

        /// <summary>
        /// Returns the number of variants for a prefix. When the prefix is unknown or the table is
        /// empty it returns 1, so random.Next(0, 1) always yields 0 and variant "0" is used.
        /// </summary>
        private int ResAudioClipListCount(string key)
        {
            int count = 0;
            List<GAResAudioClip> ltAudioClip = null;
            if (soundDictionary!=null && soundDictionary.Count>0 && soundDictionary.ContainsKey(key))
            {
                ltAudioClip = soundDictionary[key];
                count = ltAudioClip.Count;
            }
            else
            {
                count= 1;
            }
            return count;
        }
        /// <summary>
        /// Maps a card type to the effect index played before the voice. Branches are tested in
        /// order, so 2 stays "03" though it also fits the second test. 0–2 give "03", 3–4 and 9–10
        /// give "11", 5–6 give "12", 7–8 give "08", 11 gives "15" and 12 gives "13". 13 and
        /// anything outside 0–13 give empty, meaning no effect.
        /// </summary>
        private string Func_GetPlayCardSoundFirstByCardType(int hvalue)
        {
            string sound_str = string.Empty;
            if (hvalue >= 0 && hvalue < 3)
            {
                sound_str = "03";
            }
            else if ((hvalue > 1 && hvalue < 5) || (hvalue > 8 && hvalue < 11))
            {
                sound_str = "11";
            }
            else if (hvalue > 4 && hvalue < 7)
            {
                sound_str = "12";
            }
            else if (hvalue > 6 && hvalue < 9)
            {
                sound_str = "08";
            }
            else if (hvalue == 11)
            {
                sound_str = "15";
            }
            else if (hvalue == 12)
            {
                sound_str = "13";
            }
            else if (hvalue == 13)
            {
                sound_str = "";
            }

            return sound_str;
        }
        /// <summary>
        /// 播放牌声
        /// </summary>
        /// <param name="hvalue"></param>
        /// <param name="nFirstCardid"></param>
        /// <param name="usite"></param>
        /// <param name="isfristsite"></param>
        public void Func_PlayCardSound(int hvalue, int nFirstCardid, int usite, bool isfristsite)
        {
            float length = 0f;
            string key = Func_GetPlayCardSoundFirstByCardType(hvalue);
            // With no effect index the delay stays 0, so the voice coroutine does not wait for an
            // effect clip.
            if (!string.IsNullOrEmpty(key))
            {
                length = Func_PlayEffectSound(key);
            }
            else
            {
                length = 0f;
            }
            // This class is not a MonoBehaviour, so the delayed voice runs on Main.instance, and
            // length makes it start after the effect clip ends.
            Main.instance.StartCoroutine(Func_PlayCardSoudSecond(hvalue, usite, nFirstCardid, isfristsite,length));
        }

        IEnumerator Func_PlayCardSoudSecond(int hvalue, int usite, int nFirstCardid, bool isfristsite, float length)
        {
            yield return new UnityEngine.WaitForSeconds(length);
            int sex = 0;
            sex = Func_GetUserSexBySite(usite);
            bool flag = false;
            // Types 2–10 get the generic "19" voice when isfristsite is false instead of their own
            // line. For example, hvalue 5 plays "19" with false and "09" with true.
            if (hvalue > 1 && hvalue < 11 && !isfristsite)
            {
                flag = true;               
            }
            if (flag)
            {
                float length1 = Func_PlayHeroSoundEffect(usite, "19", HeroAction.GuanPai);
                // The low-card warning waits until this voice has finished.
                Main.instance.StartCoroutine(Func_PlayCardSoundWarning(length1, usite));

            }
            else
            {
                float length2 = 0f;
                if (hvalue == 0)
                {
                    // Single and pair voices name the actual card through nFirstCardid rather than
                    // a fixed index.
                    length2 = Func_PlaySingleCardSound(usite, nFirstCardid);
                }
                else if (hvalue == 1)
                {
                    length2 = Func_PlayPairCardSound(usite, nFirstCardid);
                }
                else if (hvalue == 2)
                {
                    // Type 2 plays no voice here, so the warning check below runs without delay.
                    length2 = 0f;
                }
                else if (hvalue == 3)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "12", HeroAction.Deauflt);
                }
                else if (hvalue == 4)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "13", HeroAction.Deauflt);
                }
                else if (hvalue == 5)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "09", HeroAction.Shunzi);
                }
                else if (hvalue == 6)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "23", HeroAction.Deauflt);
                }
                else if (hvalue == 7)
                {
                    // Types 7 and 8 share voice "10".
                    length2 = Func_PlayHeroSoundEffect(usite, "10", HeroAction.Deauflt);
                }
                else if (hvalue == 8)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "10", HeroAction.Deauflt);
                }
                else if (hvalue == 9)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "14", HeroAction.Deauflt);
                }
                else if (hvalue == 10)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "15", HeroAction.Deauflt);
                }
                else if (hvalue == 11)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "17", HeroAction.Zhadan);
                }
                else if (hvalue == 12)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "16", HeroAction.Wangzha);
                }
                else if (hvalue == 13)
                {
                    length2 = Func_PlayHeroSoundEffect(usite, "18", HeroAction.Buyao);
                }
                else
                {
                    length2 = 0f;
                }
                // Type 13 skips the warning check. Every other type still runs it, including
                // unmatched types whose length is 0.
                if (hvalue != 13)
                {
                    Main.instance.StartCoroutine(Func_PlayCardSoundWarning(length2, usite));
                }
            }
            yield break;
        }
        IEnumerator Func_PlayCardSoundWarning(float len, int site)
        {
            // The seat's remaining card count is read from the desk proxy only after the wait, so
            // it reflects the proxy at that moment.
            yield return new UnityEngine.WaitForSeconds(len);
            GADdzDeskProxy dp = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            Func_GetBaojingSound(dp.cardNum[site], site);
        }

        private float Func_PlaySingleCardSound(int site, int cardid)
        {
            float lengthtime = 0f;
            int sex = 0;
            sex = Func_GetUserSexBySite(site);
            string index = string.Empty;
            // Key is "0235", the sex digit, the seat part and a two-digit card id, then a random
            // variant; card 7 contributes "07".
            index = GAMETYPE + PERSONSOUNDSINGLE+sex+GAPokerManager.instance.Func_GetSiteSoundBySex(sex,site) + Func_GetCardSoundIndex(cardid,false);
            int sound_amount = random.Next(0, ResAudioClipListCount(index));
            index = index + sound_amount;
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(index), false);
            lengthtime = GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(index));
            return lengthtime;
        }

        private float Func_PlayThreeCardSound(int site, int cardid)
        {
            float lengthtime = 0f;
            int sex = 0;
            sex = Func_GetUserSexBySite(site);
            string index = string.Empty;
            // Same layout as single cards but under category "9".
            index = GAMETYPE + PERSONSOUNTHREE + sex + GAPokerManager.instance.Func_GetSiteSoundBySex(sex,site) + Func_GetCardSoundIndex(cardid,false);
            int sound_amount = random.Next(0, ResAudioClipListCount(index));
            index = index + sound_amount;
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(index), false);
            lengthtime = GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(index));
            return lengthtime;
        }

        private string Func_GetCardSoundIndex(int id, bool ispair)
        {
            // For pairs, ids above 15 give an empty part, so the key has no card digits. Other ids
            // below 10 are zero-padded: 7 becomes "07" and 12 stays "12".
            if (ispair && id > 15)
            {
                return string.Empty;
            }
            string index = string.Empty;
            index = id < 10 ? "0" + id : id.ToString();
            return index;
        }

        private float Func_PlayPairCardSound(int site, int cardid)
        {
            float lengthtime = 0f;
            int sex = 0;
            sex = Func_GetUserSexBySite(site);
            string index = string.Empty;
            // Pair voices use category "6" and the pair rule of Func_GetCardSoundIndex.
            index = GAMETYPE + PERSONSOUNDPAIR +sex+ GAPokerManager.instance.Func_GetSiteSoundBySex(sex,site) + Func_GetCardSoundIndex(cardid,true);
            int sound_amount = random.Next(0, ResAudioClipListCount(index));
            index = index + sound_amount;
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(index), false);
            lengthtime = GAAudioClipManager.Instance.GetAudioTimes(uint.Parse(index));
            return lengthtime;
        }


        #endregion

        #region 获取数据

        /// <summary>
        /// Returns the sex digit written into voice keys, with 0 for male and 1 for female as the
        /// notes below mark.
        /// </summary>
        private int Func_GetUserSexBySite(int site)
        {
            int sex = 0;
            // Seat 0 reads the local player's record: userSex 1 gives 0, and any other value,
            // including 0, gives 1.
            if (site == 0)
            {
                int gendan = MyTableInfo.m_gmember.userSex;
                if (gendan == 1)//男
                    sex = 0;
                else
                    sex = 1;//女
            }
            else
            {
                // Other seats read the table, and with no table the result stays 0. userSex 1 maps
                // to 0 and 2 to 1, while any other value passes through unchanged, so 0 stays 0.
                GameTable gt = TableMessageEvent.m_gameTable;
                if (gt != null)
                {
                    TableSite ts = gt.GetTableSiteByDSite(site);
                    sex = ts.m_player.userSex;
                    if (ts.m_player.userSex == 1)//男
                        sex = 0;
                    else if (ts.m_player.userSex == 2)
                        sex = 1;//女
                }
            }
            return sex;
        }
        #endregion

        #region 音效播放
        /// <summary>
        /// 剩余牌数不多时播放报警声并显示提示
        /// </summary>
        /// <param name="csize"></param>
        /// <param name="usite"></param>
        private void Func_GetBaojingSound(int csize, int usite)
        {
            // Only 1–3 remaining cards trigger the warning: 3 plays voice "22", 2 plays "21" and 1
            // plays "20". Any other count sends the desk notification with false and plays no
            // voice or label.
            if (csize > 0 && csize < 4)
            {
                int audioid = 0;
                if (csize == 3)
                {
                    audioid = 22;
                }
                else if (csize == 2)
                {
                    audioid = 21;
                }
                else if (csize == 1)
                {
                    audioid = 20;
                }
                string msg = "就剩" + csize + "张了";
                Func_PlayHeroSoundEffect(usite, audioid.ToString(), HeroAction.Baojing);
                // The desk notification gets the seat and true, and the menu notification gets the
                // seat and the text built above.
                GameFacade.Instance.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(usite, true));
                GameFacade.Instance.SendNotification("DdzMenuMediatorshowintertinglabel", new HeroInfo(usite, msg));
            }
            else
            {
                GameFacade.Instance.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(usite, false));
            }
        }

        public void Func_PlayInsterTingSound(string index, int site)
        {
            int sex = Func_GetUserSexBySite(site);
            // Keeps the first three characters and everything from the sixth on, replacing
            // characters 3 and 4 with the sex digit and seat part, so index needs at least five
            // characters. No variant digit is added and no length is returned.
            string fPart = index.Substring(0, 3);
            string latPart = index.Substring(5);
            index = fPart + sex + GAPokerManager.instance.Func_GetSiteSoundBySex(sex, site) + latPart;
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(index), false);
        }

        public void Func_PlayeClockSound(bool isPlay)
        {
            // Builds 23414000, the same id Func_PlayEffectSound("14") would build, so either
            // method's clip can be stopped here.
            string index = GAMETYPE + EFFECTSOUND + "14000";
            if (isPlay)
            {
                GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(index), false);
            }
            else
            {
                GAAudioClipManager.Instance.StopSound(uint.Parse(index));
            }
        }
        #endregion
	}
}
