/*
 * Drives a match result screen in stages. Func_InitView finds the UI roots, wires the buttons and
 * hooks animation-finish callbacks. Func_ShowAwardValue fills five rolling digit reels and shows
 * the countdown panel. When the countdown ends, a chain of timed callbacks plays the reels, a
 * highlight, the award panel animation and a fireball with an explosion, then raises effectFinish.
 * Func_ShowRank and Func_Settlement read the current MatchInfo to fill the ranking and result
 * panels. Button clicks are routed to the exit, share and next actions, and most methods rely on
 * the Transform fields set in Func_InitView.
 */
using System;
using UnityEngine;
using PelleVex;

using Random = UnityEngine.Random;
using RenvoVio;
using Common;
using RenvoVio.BaseCom;

using System.Collections.Generic;
using System.Linq;

namespace CalneLor
{
    /// <summary>
    /// 广州麻将快乐赛中结算
    /// </summary>
    public class GAZLSBaseView : GAViewLocalBase
    {
        /// <summary>
        /// Raised by btn_back through Func_ClickAction and by btn_exit through ExitView.
        /// </summary>
        public Action exit;     //退出事件
        public Action share;    //分享事件
        public Action next;     //下一局事件
        public Action updateInfo;   //更新界面信息事件
        /// <summary>
        /// Raised by FireBallFinish as the last step of the award effect chain.
        /// </summary>
        public Action effectFinish;     //结束特效时间

        private Transform _jiangli;     //显示奖金和时间的UI root
        private Transform _rank;        //显示排名的UI root
        private Transform _settlement;  //显示结算的UI root
        private Transform _time;        //滑轮控制UI root

        private Transform _fireBall;       //球
        private Transform _fireExplosion;  //爆炸效果

        /// <summary>
        /// Re-read from GameClient.GetCurMatchInfo at the start of each public method that uses it,
        /// so it reflects the latest match data.
        /// </summary>
        private MatchInfo _info;
        private Color _myColor;     //小分颜色
        private Color _myEffectColor;   //小分特效颜色

        /// <summary>
        /// Looked up in Func_InitView; Func_ShowRank reads each seat's name, money and head image
        /// from its Players.
        /// </summary>
        private GAMahjongGameProxy mproxy;

        //构造方法
        public GAZLSBaseView(UIAsset asset)
            : base(asset)
        {
            // Used by Func_ShowRank for the score label of seat index 0: yellow text with an
            // orange gradient bottom, against white and gray for the other seats.
            _myColor = new Color(1, 1, 0.2f);
            _myEffectColor = new Color(1, 0.5f, 0);
        }

        //初始化UI
        override protected void Func_InitView()
        {
            base.Func_InitView();
            mproxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;

            _jiangli = _view.transform.Find("Panel_jl");
            _time = _view.transform.Find("Panel_time");

            _fireBall = _view.transform.Find("fireBall");
            _fireExplosion = _view.transform.Find("fireExplosion");

            // The countdown animation's finish event is what starts the reel effect chain.
            AnimationEventListener.Get(_time.Find("effect_countDown").gameObject).finish += Func_CanPlayRollEffect;

            // Fires when the Panel_jl clip started in Func_WaitForLightEffect ends, which launches
            // the fireball.
            AnimationEventListener.Get(_jiangli.gameObject).finish += Func_SmallEffectFinish;
            TweenPosition fireball = _fireBall.GetComponent<TweenPosition>();
            // The end of the fireball tween closes the chain and raises effectFinish.
            fireball.AddOnFinished(FireBallFinish);

            _rank = _view.transform.Find("Panel_rank");

            // The AppearEffect component is added when missing so the rank panel always carries
            // one.
            AppearEffect rankEffect = _rank.GetComponent<AppearEffect>();
            if (rankEffect == null)
            {
                rankEffect = _rank.gameObject.AddComponent<AppearEffect>();
            }
            _rank.GetComponent<DelayHideTip>().enabled = false;

            // Both panels start hidden and are only shown by later calls.
            _jiangli.gameObject.SetActive(false);
            _rank.gameObject.SetActive(false);

            _settlement = _view.transform.Find("Panel_settlement");

            GameObject back = _settlement.Find("btn_exit").gameObject;
            ButtonEvent ba = ButtonEvent.Get(back);
            // The exit button calls ExitView directly and plays no press sound.
            ba.SetPlayTweenFinishCallBackWithObj(ExitView);
            ba.IsPressTruePlaySound = false;

            GameObject share = _settlement.Find("Container_normal/btn_share").gameObject;
            EffectButtonEvent eb = EffectButtonEvent.Get(share);
            eb.SetTarget(share, share);
            eb.SetPlayTweenFinishCallBackWithObj(Func_ClickAction);

            // Both next buttons share the name btn_next, so one Func_ClickAction case serves both;
            // Func_Settlement shows only one of their containers.
            GameObject btn_next1 = _settlement.Find("Container_normal/btn_next").gameObject;
            eb = EffectButtonEvent.Get(btn_next1);
            eb.SetTarget(btn_next1, btn_next1);
            eb.SetPlayTweenFinishCallBackWithObj(Func_ClickAction);

            GameObject btn_next2 = _settlement.Find("Container_center/btn_next").gameObject;
            eb = EffectButtonEvent.Get(btn_next2);
            eb.SetTarget(btn_next2, btn_next2);
            eb.SetPlayTweenFinishCallBackWithObj(Func_ClickAction);

            GameObject btn_back = _settlement.Find("Container_normal/btn_back").gameObject;
            eb = EffectButtonEvent.Get(btn_back);
            eb.SetTarget(btn_back, btn_back);
            eb.SetPlayTweenFinishCallBackWithObj(Func_ClickAction);
        }

        /// <summary>
        /// 处理点击事件
        /// </summary>
        /// <param name="go"></param>
        private void Func_ClickAction(GameObject go)
        {
            // Routing goes by GameObject name, so renaming a button makes its click do nothing.
            switch (go.name)
            {
                case "btn_exit":
                    //退出
                    if (exit != null)
                    {
                        exit();
                    }
                    break;
                case "btn_share":
                    //分享
                    if (share != null)
                    {
                        share();
                    }
                    break;
                case "btn_next":
                    //下一局
                    if (next != null)
                    {
                        next();
                    }
                    break;
                // Going back to the lobby raises the same exit action as the exit button.
                case "btn_back":
                    //返回大厅
                    if (exit != null)
                    {
                        exit();
                    }
                    break;
            }

        }

        /// <summary>
        /// 按钮点击退出事件,退出gameview
        /// </summary>
        private void ButtonExit(GameObject go, bool flag)
        {
            // The exit action is raised only when flag is true.
            if (flag && exit != null)
            {
                exit();
            }
        }

        private void ExitView(GameObject go)
        {
            if (exit != null)
            {
                exit();
            }
        }

        /// <summary>
        /// 更新下滑轮数据
        /// </summary>
        public void Func_ShowAwardValue()
        {
            // Builds the reel sprite lists from the match award and hands them to the reels; the
            // reels start once the countdown has run.
            _info = GameClient.GetCurMatchInfo();
            GameRoom room = GameClient.GetCurGameRoom();
            Transform bg = _jiangli.Find("bg");
            Transform bg2 = _jiangli.Find("bg2");
            // room_grade picks one of three background variants in both bg and bg2: above 2 shows
            // "3", exactly 2 shows "2", and anything lower, including 0 or negatives, shows "1".
            if(room.room_grade>2)
            {               
                bg.Find("3").gameObject.SetActive(true);
                bg2.Find("3").gameObject.SetActive(true);
                bg.Find("2").gameObject.SetActive(false);
                bg2.Find("2").gameObject.SetActive(false);
                bg.Find("1").gameObject.SetActive(false);
                bg2.Find("1").gameObject.SetActive(false);
            }
            else if(room.room_grade==2)
            {
                bg.Find("2").gameObject.SetActive(true);
                bg2.Find("2").gameObject.SetActive(true);
                bg.Find("1").gameObject.SetActive(false);
                bg2.Find("1").gameObject.SetActive(false);
                bg.Find("3").gameObject.SetActive(false);
                bg2.Find("3").gameObject.SetActive(false);
            }
            else
            {
                bg.Find("1").gameObject.SetActive(true);
                bg2.Find("1").gameObject.SetActive(true);
                bg.Find("3").gameObject.SetActive(false);
                bg2.Find("3").gameObject.SetActive(false);
                bg.Find("2").gameObject.SetActive(false);
                bg2.Find("2").gameObject.SetActive(false);
            }

            // A multiplier of zero makes the division below throw DivideByZeroException.
            int mult = _info.award_mult;          

            int round = _info.award_value;

            // Maps each reel name "1" to "5" to the character shown at that position when the reel
            // stops, or "sz" when the text is shorter. For example, 250000 formats as "25w",
            // giving "2", "5", "w", "sz", "sz".
            Dictionary<string, string> paiBei = new Dictionary<string, string>();
            string roundStr = GetString(round);
            // Character i-1 goes to reel i, so text longer than five characters is cut to its
            // first five.
            for (int i = 1; i < 6; i++)
            {
                if (roundStr.Length >= i)
                {
                    //前边添零用的
                    paiBei.Add(i.ToString(), roundStr[i - 1] + "");
                }
                else
                {
                    paiBei.Add(i.ToString(), "sz");
                }
            }

            // Integer division gives the award per multiplier unit. For example, 3000 with mult 3
            // gives 1000, and each base multiplier is scaled by it to make a decoy value.
            int per = round / mult;
            Dictionary<string, List<string>> spriteSources = new Dictionary<string, List<string>>();
            for (int i = 1; i < 6; i++)
            {
                spriteSources.Add(i.ToString(), new List<string>());
            }

            List<string> options = new List<string>();

            // options holds each base multiplier's scaled value, formatted the same way as the
            // real award.
            foreach (int baseMult in _info.award_mult_base)
            {
                //有效房次数不一樣導至原始數據不一樣
                int realValue = baseMult * per;
                string str = GetString(realValue);
                options.Add(str);
            }

            // The sprites with suffix "2" are the start of each reel's sequence.
            foreach (string str in options)
            {
                for (int i = 1; i < 6; i++)
                {
                    if (str.Length >= i)
                    {
                        //前边添零用的
                        spriteSources[i.ToString()].Add(str[i - 1] + "" + 2);
                    }
                    else
                    {
                        spriteSources[i.ToString()].Add("sz2");
                    }
                }

            }

            // This second identical pass repeats every option, so the suffix "2" part of each reel
            // holds all options twice.
            foreach (string str in options)
            {
                for (int i = 1; i < 6; i++)
                {
                    if (str.Length >= i)
                    {
                        //前边添零用的
                        spriteSources[i.ToString()].Add(str[i - 1] + "" + 2);
                    }
                    else
                    {
                        spriteSources[i.ToString()].Add("sz2");
                    }
                }

            }



            //去掉一个非结果的数字
            options.RemoveAt(Random.Range(0, options.Count));

            // After one random option is dropped, sprites with suffix "1" are added for at most
            // the first two remaining options. If award_mult_base is empty, Random.Range(0, 0)
            // returns 0 and the removal above throws.
            int k = 0;
            foreach (string str in options)
            {
                k++;
                for (int i = 1; i < 6; i++)
                {
                    if (str.Length >= i)
                    {
                        //前边添零用的
                        spriteSources[i.ToString()].Add(str[i - 1] + "" + 1);
                    }
                    else
                    {
                        spriteSources[i.ToString()].Add("sz1");
                    }
                }
                if (k >= 2)
                    break;
            }




            // The real result is moved or inserted to the end of options. Starting from N base
            // multipliers, options keeps N-2 entries, so reading options[2] below needs at least
            // five.
            options.RemoveAt(Random.Range(0, options.Count));
            if (options.Contains(roundStr)) {
                options.Remove(roundStr);
                options.Add(roundStr);
            } else {
                options.RemoveAt(Random.Range(0, options.Count));
                options.Add(roundStr);
            }

            // Appends options[2] as a plain, unsuffixed frame. With exactly five base multipliers,
            // options[2] is roundStr itself.
            for (int i = 1; i < 6; i++)
            {
                if (options[2].Length >= i)
                {
                    //前边添零用的
                    spriteSources[i.ToString()].Add(options[2][i - 1] + "");
                }
                else
                {
                    spriteSources[i.ToString()].Add("sz");
                }
            }

            // The last frame of every reel is the real award's character, matching the value in
            // paiBei.
            for (int i = 1; i < 6; i++)
            {
                if (roundStr.Length >= i)
                {
                    //前边添零用的
                    spriteSources[i.ToString()].Add(roundStr[i - 1] + "");
                }
                else
                {
                    spriteSources[i.ToString()].Add("sz");
                }
            }

            // Reels are children "1" to "5" under roll, and child.name keys both dictionaries.
            // rollTime 2.5 matches the 2.5 second delay in Func_CanPlayRollEffect.
            Transform rollArray = _jiangli.Find("roll");
            for (int i = 1; i < 6; i++)
            {
                Transform child = rollArray.Find(i.ToString());
                SpriteRollEffect spriteRollEffect = child.GetComponent<SpriteRollEffect>();
                if (spriteRollEffect == null)
                {
                    spriteRollEffect = child.gameObject.AddComponent<SpriteRollEffect>();
                }
                spriteRollEffect.rollTime = 2.5f;
                spriteRollEffect.cycleTime = 1f;
                spriteRollEffect.offset = 50;
                spriteRollEffect.InitRoll(spriteSources[child.name].ToArray(), true, paiBei[child.name]);
            }


            // Showing the countdown panel starts the effect_countDown animation, whose finish
            // calls Func_CanPlayRollEffect.
            _time.gameObject.SetActive(true);

            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.zlsTimer);
        }

        //下滑轮可以开始放特效
        private void Func_CanPlayRollEffect()
        {

            // Each step of the chain returns early if the view is gone by the time the callback
            // fires.
            if (_view == null)
            {
                return;
            }
            _time.gameObject.SetActive(false);
            // Stopping the animation and resetting the scale shows the award panel at normal size
            // until the Panel_jl clip is played later.
            _jiangli.GetComponent<Animation>().Stop();
            _jiangli.localScale = Vector3.one;
            _jiangli.gameObject.SetActive(true);

            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Runner);
            // Without a CoroutineManager instance the chain stops here and effectFinish is never
            // raised.
            if (CoroutineManager.Instance != null)
            {
                //两个特效同时播放，用滑轮特效的长度
                CoroutineManager.Instance.Play(2.5f, Func_RollEffectFinish);
            }

        }

        //滑轮特效播放后后面的流程
        private void Func_RollEffectFinish()
        {
            if (_view == null)
            {
                return;
            }
            _jiangli.Find("effect").gameObject.SetActive(true);

            // The highlight stays on for two seconds before the panel animation.
            CoroutineManager.Instance.Play(2, Func_WaitForLightEffect);
        }

        //等待核心头像光效后的动画播放
        private void Func_WaitForLightEffect()
        {
            if (_view == null)
            {
                return;
            }
            _jiangli.Find("effect").gameObject.SetActive(false);
            // The end of this clip calls Func_SmallEffectFinish through the listener hooked in
            // Func_InitView.
            _jiangli.GetComponent<Animation>().Play("Panel_jl");
        }

        //能显示小金球放了
        private void Func_SmallEffectFinish()
        {
            TweenPosition fireball = _fireBall.GetComponent<TweenPosition>();
            // Clearing the particles removes stars left from an earlier run before the ball
            // restarts.
            _fireBall.Find("root/littleStars").GetComponent<ParticleSystem>().Clear();

            // The target comes from the screen size: for 1920 by 1080 it is (-960, 540, 0).
            // Screen.width / 2 is integer division.
            fireball.to = new Vector3(Screen.width / 2 * -1, Screen.height / 2f, 0);
            fireball.ResetToBeginning();
            _fireBall.gameObject.SetActive(true);
            fireball.Play();

            //随之动的拖尾效果！
            TweenPosition root = _fireBall.Find("root").GetComponent<TweenPosition>();
            // The trail tween under root is restarted together with the ball so they move in step.
            root.ResetToBeginning();
            root.Play();

            _fireExplosion.gameObject.SetActive(true);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Fire);
        }

        //球的特效播完
        private void FireBallFinish()
        {
            // Hides the ball, the explosion and the award panel before telling listeners the
            // effect is done.
            _fireBall.gameObject.SetActive(false);
            _fireExplosion.gameObject.SetActive(false);
            _jiangli.gameObject.SetActive(false);
            if (effectFinish != null)
            {
                effectFinish();
            }
        }

        /// <summary>
        /// 获取显示字符串
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string GetString(int val)
        {
            // Values below 100000, negatives included, are plain digits. Larger values use "w" for
            // ten-thousands with an optional thousands digit "q", so 123456 gives "12w3q". From
            // 100000000 up it uses "e" with an optional "qw" digit, so 250000000 gives "2e5qw".
            string tempStr = string.Empty;
            if (val >= 100000)
            {
                //算出多少万
                int wan = val / 10000;
                //算出几千
                int qian = (val % 10000) / 1000;
                if (wan >= 10000)
                {
                    //算出多少亿
                    int qw = wan / 10000;
                    //算出多少千万
                    int bw = (wan % 10000) / 1000;

                    tempStr = qw + "e";
                    if (bw != 0)
                    {
                        tempStr += bw + "qw";
                    }
                }
                else
                {
                    tempStr = wan + "w";
                    if (qian != 0)
                    {
                        tempStr += qian + "q";
                    }
                }
            }
            else
            {
                tempStr = val.ToString();
            }

            return tempStr;
        }

        /// <summary>
        /// 显示UI界面
        /// </summary>
        public void Func_ShowUI(bool flag)
        {
            // The flag is ignored; the view is always activated.
            _view.SetActive(true);
        }
        /// <summary>
        /// 显示排名信息
        /// </summary>
        public  void Func_ShowRank(bool flag)
        {
            // A false flag only hides the rank panel and reads no match data.
            if (!flag)
            {
                _rank.gameObject.SetActive(flag);
                return;
            }

            _info = GameClient.GetCurMatchInfo();

            // The share button stays visible only when champion_windata has at least three entries
            // and the third is not null.
            GameObject go = _settlement.Find("Container_normal/btn_share").gameObject;
            go.SetActive(true);

            if (_info.champion_windata == null)
            {
                go.SetActive(false);

            }
            else
            {
                // The length is checked here before index 2 is read.
                if (_info.champion_windata.Length < 3)
                {
                    go.SetActive(false);
                }
                else
                {
                    if (_info.champion_windata.Length < 3)
                    {
                        go.SetActive(false);
                    }
                    else
                    {
                        if (_info.champion_windata[2] == null)
                        {
                            go.SetActive(false);
                        }
                        else
                        {
                            go.SetActive(true);
                        }
                    }
                }
            }

            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            //玩家头像获取，需要的是4个玩家，n会游戏除外
            for (int i = 0; i < 4; i++)
            {
                Transform item = null;
                if (_info.last_paiming[i] != 0)
                {
                    item = _rank.Find("item" + _info.last_paiming[i].ToString());
                }
                else
                {
                    item = _rank.Find("item" + (i + 1).ToString());
                }
                Transform bg_my = item.Find("bg_my");
                Transform rank = item.Find("rank");
                Transform rank_my = item.Find("rank_my");

                GAPlayerSite site = (GAPlayerSite)(i);

                // Only the local seat's row shows the highlight background and the special rank
                // art.
                bg_my.gameObject.SetActive(site == GAPlayerSite.MySite);
                rank_my.gameObject.SetActive(site == GAPlayerSite.MySite);
                rank.gameObject.SetActive(!(site == GAPlayerSite.MySite));

                if (item != null)
                {
                    UILabel text_lv;
                    text_lv = item.Find("Label_lv").GetComponent<UILabel>();
                    text_lv.text = mproxy.Players [site].game_info [0].ToString();
                    text_lv.text = string.Empty;

                    UILabel text_name;
                    text_name = item.Find("Label_name").GetComponent<UILabel>();
                    text_name.text = mproxy.Players[site].username;

                    UILabel text_score;
                    text_score = item.Find("Label_score").GetComponent<UILabel>();
                    text_score.color = (int)site == 0 ? _myColor : Color.white;
                    text_score.gradientBottom = (int)site == 0 ? _myEffectColor : Color.gray;
                    // N0 formats with digit grouping and no decimals, so 1234567 shows as
                    // 1,234,567 under an en-US culture.
                    text_score.text = "得分 : " + mproxy.Players[site].getCurMoney().ToString("N0");
                    //头像
                    string headid = mproxy.Players[site].head_img.ToString();

                    // A head image of "0" means no chosen image, so a default is taken by sex:
                    // userSex 1 passes 1, anything else passes 0.
                    if (headid.Equals("0"))
                    {
                        //获取默认头像编号
                        headid = Func_SetHeadIcon(mproxy.Players[site].userSex == 1 ? 1 : 0);
                        // Ids are padded to nine digits, so "12" becomes "000000012" and an empty
                        // default becomes "000000000".
                        headid = headid.PadLeft(9, '0');
                        //根据头像id获取头像
                        Texture2D head = GAHeadPortraitView.Func_FindHeadIconToID(headid);
                        item.Find("bg_role/head").GetComponent<UITexture>().mainTexture = head;
                    }
                    else
                    {
                        headid = headid.PadLeft(9, '0');
                        //根据头像id获取头像
                        item.Find("bg_role/head").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(headid);
                    }

                }
            }
            _rank.gameObject.SetActive(true);
        }
        /// <summary>
        /// 显示结算界面
        /// </summary>
        public void Func_Settlement(bool flag)
        {
            // The view is activated before the data check, so it shows even when the method
            // returns early.
            if (_view != null)
            {
                _view.gameObject.SetActive(true);
            }

            _info = GameClient.GetCurMatchInfo();

            if (_info == null || _info.last_paiming == null)
            {
                //如果这里进来了证明数据没有放进去
                return;
            }
            // The first entry of last_paiming is read as the rank that drives every choice below.
            int rank = _info.last_paiming[0];

            UILabel t_bgkld;
            t_bgkld = _settlement.Find("bg_kld/Label").GetComponent<UILabel>();

            UILabel t_bgpx;
            t_bgpx = _settlement.Find("bg_px/Label").GetComponent<UILabel>();

            UILabel t_bghf;
            t_bghf = _settlement.Find("bg_hf/Label").GetComponent<UILabel>();

            UILabel t_bgzs;
            t_bgzs = _settlement.Find("bg_zs/Label").GetComponent<UILabel>();

            GameObject g_label = _settlement.Find("Label_gl").gameObject;
            g_label.SetActive(false);

            string numstr;
            numstr = rank == 1 ? "一" :
                    (rank == 2 ? "二" :
                        (rank == 3 ? "三" : "四"));

            // Only the rank_number child whose name equals the rank, such as "2", stays active.
            foreach (Transform child in _settlement.Find("rank_number"))
            {
                child.gameObject.SetActive(rank.ToString().Equals(child.name));
            }

            _settlement.Find("icon_win").gameObject.SetActive(rank == 1);
            _settlement.Find("icon_lose").gameObject.SetActive(!(rank == 1));

            GameObject n = _settlement.Find("Container_normal").gameObject;
            GameObject c = _settlement.Find("Container_center").gameObject;

            // Rank 1 shows Container_normal, which holds share, next and back; any other rank
            // shows Container_center with its single next button.
            n.gameObject.SetActive(rank == 1);
            c.gameObject.SetActive(!(rank == 1));

            GAGameProxy gameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            // For game type 3, rank 1 shows bg_hf with the room's award description, and other
            // ranks hide it and show Label_gl instead.
            if (gameProxy.GameType == 3)
            {
                _settlement.Find("bg_zs").gameObject.SetActive(false);
                _settlement.Find("bg_kld").gameObject.SetActive(false);
                _settlement.Find("bg_px").gameObject.SetActive(false);
                _settlement.Find("bg_hf").gameObject.SetActive(true);

                string str = _info.last_win_money[0].ToString("N0");
                t_bgkld.text = str.Length > 0 ? ("+" + str) : (str);


                if(rank==1)
                {
                    str = _info.cur_game_room.match_award_desc;
                    t_bghf.text = str;
                    Common.Console.LogNotice(str);
                }
                else
                {
                    _settlement.Find("bg_hf").gameObject.SetActive(false);
                    g_label.SetActive(true);
                }
            }
            else
            {
                _settlement.Find("bg_zs").gameObject.SetActive(false);
                _settlement.Find("bg_kld").gameObject.SetActive(false);
                _settlement.Find("bg_px").gameObject.SetActive(false);
                _settlement.Find("bg_hf").gameObject.SetActive(false);

                // match_award_type 0 shows money in bg_kld, 1 shows last_win_pxie in bg_px with
                // the common_09 icon, and 2 shows money in bg_zs. Any other value leaves all four
                // hidden.
                if (_info.cur_game_room.match_award_type == 0)
                {
                    string str = _info.last_win_money[0].ToString("N0");
                    t_bgkld.text = "+" + str;
                    t_bgpx.text = string.Empty;
                    _settlement.Find("bg_kld").gameObject.SetActive(true);
                }
                else if (_info.cur_game_room.match_award_type == 1)
                {
                    string str = _info.last_win_pxie[0].ToString("N0");
                    t_bgpx.text = "+" + str;

                    _settlement.Find("bg_px/icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                    _settlement.Find("bg_px").gameObject.SetActive(true);
                }
                else if (_info.cur_game_room.match_award_type == 2)
                {
                    string str = _info.last_win_money[0].ToString("N0");
                    t_bgzs.text = "+" + str;
                    _settlement.Find("bg_zs").gameObject.SetActive(true);
                }
            }

            UILabel alert;
            alert = _settlement.Find("Label_alert").GetComponent<UILabel>();
            alert.color = Color.white;
            // The alert text is looked up by id: one for first place and another for every other
            // rank.
            alert.text = rank == 1 ? GATextManager.Instance.GetByID("2301115") :
                GATextManager.Instance.GetByID("2301116");

            // The flag controls only the settlement panel; the labels are filled either way.
            _settlement.gameObject.SetActive(flag);
        }


        /// <summary>
        /// 隐藏比赛信息
        /// </summary>
        public void Func_HideMatchInfo()
        {
            // When _rank is not set yet, it is looked up again so the panel can be hidden before
            // Func_InitView has run.
            if (_view != null)
            {
                if (_rank != null)
                {
                    _rank.gameObject.SetActive(false);
                }
                else
                {
                    _rank = _view.transform.Find("Panel_rank");
                    _rank.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 隐藏比赛奖金
        /// </summary>
        public void Func_HideAward()
        {
            // Depends on _time and _jiangli set by Func_InitView.
            if (_view != null)
            {
                _time.gameObject.SetActive(false);
                _jiangli.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// 玩家头像设置
        /// </summary>
        /// <param name="sex"></param>
        private string Func_SetHeadIcon(int sex)
        {
            // Returns the first config entry, after removing carriage returns, whose last
            // character is "0" for sex 1 or "1" otherwise. For example, "1001" ends in 1 and is
            // chosen when 0 is passed. It returns an empty string when nothing matches.
            string str = string.Empty;
            GAHeadPortraitProxy portraitProxy = GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
            List<string> symbol_name = portraitProxy.GetConfig();

            List<string> headIconId = new List<string>();

            for (int i = 0; i < symbol_name.Count; i++)
            {
                string head = symbol_name[i];
                head = head.Replace("\r", string.Empty);
                int idx = 0;
                if (sex == 1)
                {
                    //男
                    idx = head.LastIndexOf("0");
                }
                else
                {
                    //女
                    idx = head.LastIndexOf("1");
                }
                if (idx == head.Length - 1)
                {
                    headIconId.Add(head);
                }

            }
            if (headIconId.Count > 0)
            {
                str = headIconId[0];
            }

            return str;
        }

        /// <summary>
        /// Runs only the base initialization, without this class's lookups and wiring.
        /// </summary>
        public void emb()
        {
            base.Func_InitView();
        }
    }
}
