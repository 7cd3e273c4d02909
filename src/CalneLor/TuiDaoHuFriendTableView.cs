/*
 * Fills in the end-of-room settlement screen. Func_InitView swaps the base's main panel for the
 * "Main-tdh" panel and rebinds the room number and date labels. Func_InitSettlement reads the
 * final score record and hides the view when there is nothing to settle. For each seat with a
 * known player it shows a win or lose block, name, ID, bind or agent code, owner and top-rank
 * badges, avatar, card cost, award and score. The room number, end time, game count and base score
 * are written after the seat loop.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using UnityEngine;
using PelleVex;
using System;

namespace CalneLor
{
    public class TuiDaoHuFriendTableView : GAFriendTableViewBase
    {
        public TuiDaoHuFriendTableView(UIAsset asset)
            : base(asset)
        {
        }

        #region 界面初始化
        /// <summary>
        /// 初始化UI
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();

            // The base panel is hidden and the field is repointed. This makes the labels bound
            // below, and every later lookup through main in Func_InitSettlement, use the
            // "Main-tdh" panel.
            main.gameObject.SetActive(false);

            main = settlement.transform.Find("Main-tdh");
            main.gameObject.SetActive(true);

            roomNumberLabel = main.Find("info/room/number").GetComponent<UILabel>();
            dateLabel = main.Find("info/date").GetComponent<UILabel>();
        }

        /// <summary>
        /// 初始化结算界面
        /// </summary>
        public override void Func_InitSettlement()
        {
            FriendEndScore _endscore = FriendTable.GetFriendEndScore();
            // With no final score record, or a game state of 1 or lower, nothing is settled: the
            // view is hidden and no label is touched.
            if (_endscore == null || FriendTable.GetFriendGameState() <= 1)
            {
                Func_Hide();
                return;
            }

            //打赏方式
            int nAwardType = _endscore.award_type;
            //打赏对象
            int nAwardObj = _endscore.award_obj;
            //扣卡方式
            int nCostWay = _endscore.cost_way;

            // Award type 0 is labeled as diamonds; any other type takes its currency name from
            // text ID 260009.
            string currnecy = nAwardType == 0 ? "钻石" : GATextManager.Instance.GetByID("260009");

            GameObject label = settlement.transform.Find("lbDescript").gameObject;
            label.SetActive(false);

            // The award object picks the description text, each formatted with the currency name:
            // 1 uses 330011, 2 uses 330010 and 4 uses 330012. 0 and any other value leave the
            // label hidden.
            switch (nAwardObj)
            {
                //不设置
                case 0:
                    label.SetActive(false);
                    break;
                //打赏赢家
                case 1:
                    label.SetActive(true);
                    label.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330011", currnecy);
                    break;
                //打赏输家
                case 2:
                    label.SetActive(true);
                    label.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330010", currnecy);
                    break;
                //打赏平分
                case 4:
                    label.SetActive(true);
                    label.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330012", currnecy);
                    break;
                default:
                    break;
            }

            GAMahjongGameProxy gmgp = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            // Player info is initialised before the loop that checks gmgp.Players for each seat.
            gmgp.Func_InitPlayersInfo();
            // Seat index i addresses both the score record's per-seat arrays and the child panels
            // named "0", "1" and so on under main.
            for (int i = 0; i < gameProxy.SeatCount; i++)
            {
                //有的用户可能存在没有，但是有分数的情况，因为新的位置表里还没有这个人
                if (!gmgp.Players.ContainsKey(gmgp.Func_GetPlayerSite(i)))
                {
                    // A seat whose player site is not in Players is skipped even when it has a
                    // score, and its panel is left as it was.
                    continue;
                }

                Transform topTransform = main.Find(i + "/Top");
                Transform realTransform = null;
                GameObject ob0 = main.Find(i + "/lose").gameObject;
                ob0.SetActive(false);
                GameObject ob1 = main.Find(i + "/win").gameObject;
                ob1.SetActive(false);
                //赢牌
                if (_endscore.score[i] >= 0)
                {
                    // A score of zero or more, a draw included, uses the win block; a negative
                    // score uses the lose block.
                    realTransform = ob1.transform;
                }
                else//输牌
                {
                    realTransform = ob0.transform;
                }
                realTransform.gameObject.SetActive(true);

                topTransform.Find("AvatarBack").gameObject.SetActive(true);

                //昵称
                realTransform.Find("Name").GetComponent<UILabel>().text = _endscore.user_name[i].Replace(" ", string.Empty);
                //ID

                realTransform.Find("ID").GetComponent<UILabel>().text = "ID:" + gmgp.Players[gmgp.Func_GetPlayerSite(i)].iUserID.ToString();

                //绑定码
                if (_endscore.proxy_code == null || (_endscore.proxy_code != null && _endscore.proxy_code.Length == 0))
                {
                    // Without any proxy codes, the bind code is hidden for every seat and the
                    // agent code object is not touched.
                    topTransform.Find("BindCode").gameObject.SetActive(false);
                }
                else
                {
                    // A seat with a non-empty code shows the bind code first; the branch below may
                    // then swap it for the agent code.
                    if (_endscore.proxy_code[i] != null && _endscore.proxy_code[i] != string.Empty)
                    {
                        topTransform.Find("BindCode").gameObject.SetActive(true);
                    }
                    else
                    {
                        topTransform.Find("BindCode").gameObject.SetActive(false);
                    }

                    if (_endscore.proxy_code[i] != null)
                    {
                        //代理码
                        if (_endscore.proxy_code[i].Contains("S"))
                        {
                            // A code containing "S" is shown as an agent code with its first
                            // character dropped, e.g. "S123" shows "123" under text 350085. Any
                            // other code is shown in full under bind code text 350053.
                            topTransform.Find("BindCode").gameObject.SetActive(false);
                            topTransform.Find("AgentCode").gameObject.SetActive(true);
                            topTransform.Find("AgentCode/title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350085");
                            topTransform.Find("AgentCode/val").GetComponent<UILabel>().text = _endscore.proxy_code[i].Substring(1);
                        }
                        else
                        {
                            topTransform.Find("BindCode").gameObject.SetActive(true);
                            topTransform.Find("AgentCode").gameObject.SetActive(false);
                            topTransform.Find("BindCode/title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350053");
                            topTransform.Find("BindCode/val").GetComponent<UILabel>().text = _endscore.proxy_code[i];
                        }
                    }
                }

                //会长
                if (i == FriendTable.GetRoomOwnerSite())
                {
                    // The room owner is matched by the same seat index i that is used for the
                    // score arrays.
                    topTransform.Find("Master").gameObject.SetActive(true);
                }
                else
                {
                    topTransform.Find("Master").gameObject.SetActive(false);
                }

                //头像
                UITexture utexture = topTransform.Find("Avatar").GetComponent<UITexture>();
                // The default icon is set first, so it stays when the image string is empty or
                // "-".
                utexture.mainTexture = defaulticon.mainTexture;
                string userImg = _endscore.user_image[i];
                if (!string.IsNullOrEmpty(userImg) && !userImg.Equals("-"))
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(utexture.gameObject, _endscore.user_image[i], -1, null);
                }

                Transform transform = main.Find(i + "/Buttom");
                // A last ranking of 1 shows the top-rank badge; this also drives the cost rule for
                // cost way 1 below.
                if (_endscore.last_ranking[i] == 1)
                {
                    //首富
                    topTransform.Find("Billionaire").gameObject.SetActive(true);
                }
                else
                {
                    //首富
                    topTransform.Find("Billionaire").gameObject.SetActive(false);
                }
                int nCost = _endscore.cost_diamond[i];
                int nAward = _endscore.award_value[i];
                transform.Find("table").gameObject.SetActive(true);
                UITable uTable = transform.Find("table").GetComponent<UITable>();

                GameObject obcost = transform.Find("table/diamonds").gameObject;
                GameObject obcostLabel0 = obcost.transform.Find("Label0").gameObject;
                GameObject obcostLabel1 = obcost.transform.Find("Label1").gameObject;
                // The cost row starts hidden with only Label0 on. It is shown for the owner seat
                // when cost way is 0, for the rank-1 seat when cost way is 1, and for every seat
                // when cost way is 2.
                obcostLabel0.SetActive(true);
                obcostLabel1.SetActive(false);
                obcost.SetActive(false);

                //有房管
                if (nCostWay == 0 && i == FriendTable.GetRoomOwnerSite())
                {
                    obcost.SetActive(true);
                }
                //谁赢卡谁扣
                else if (nCostWay == 1 && _endscore.last_ranking[i] == 1)
                {
                    obcost.SetActive(true);
                }
                //3AA,大赢家再多给
                else if (nCostWay == 2)
                {
                    obcost.SetActive(true);
                }

                // The cost is shown negated, e.g. 3 becomes "-3"; zero shows "0" instead of "-0".
                if (nCost == 0)
                {
                    obcostLabel0.GetComponent<UILabel>().text = "0";
                }
                else
                {
                    obcostLabel0.GetComponent<UILabel>().text = "-" + nCost;
                }

                GameObject ob_diamonds = transform.Find("table/diamonds0").gameObject;
                ob_diamonds.SetActive(false);

                //固定奖励
                GameObject ob_award = transform.Find("table/award").gameObject;
                // Award type 1 shows this row with icon common_09 and "+value" only for a positive
                // award. Type 0 with a positive award uses the diamonds row instead. Any other
                // case leaves both rows hidden.
                ob_award.SetActive(false);
                //代金券
                if (nAwardType == 1)
                {
                    if (nAward > 0)
                    {
                        ob_award.transform.Find("icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                        GameObject tmpLabel0 = ob_award.transform.Find("Label0").gameObject;
                        GameObject tmpLabel1 = ob_award.transform.Find("Label1").gameObject;
                        tmpLabel0.SetActive(false);
                        tmpLabel1.SetActive(true);
                        ob_award.SetActive(true);
                        tmpLabel1.GetComponent<UILabel>().text = "+" + nAward;

                        Func_GetTextureIcon(ob_award, nAwardObj);
                    }
                    else
                    {
                        ob_award.SetActive(false);
                    }
                }
                //钻石
                else if (nAwardType == 0 && nAward > 0)
                {
                    ob_diamonds.SetActive(true);
                    GameObject tmpLabel0 = ob_diamonds.transform.Find("Label0").gameObject;
                    GameObject tmpLabel1 = ob_diamonds.transform.Find("Label1").gameObject;
                    tmpLabel0.SetActive(false);
                    tmpLabel1.SetActive(true);
                    tmpLabel1.GetComponent<UILabel>().text = "+" + nAward;

                    Func_GetTextureIcon(ob_diamonds, nAwardObj);
                }
                // Rows were shown or hidden above, so NGUI's table is flagged to lay out its
                // children again.
                uTable.repositionNow = true;

                // A negative total is shown in red as is; zero shows "0" and a positive total
                // shows "+n" in green.
                if (_endscore.score[i] < 0)
                {
                    transform.Find("Red").gameObject.SetActive(true);
                    transform.Find("Red").GetComponent<UILabel>().text = _endscore.score[i].ToString();
                    transform.Find("Green").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("Green").gameObject.SetActive(true);
                    transform.Find("Green").GetComponent<UILabel>().text = _endscore.score[i] > 0 ? "+" + _endscore.score[i] : _endscore.score[i].ToString();
                    transform.Find("Red").gameObject.SetActive(false);
                }
            }

            roomNumberLabel.text = FriendTable.GetCurFriendTableId();
            // room_ex_time is parsed with Convert.ToDateTime, which uses the current culture, and
            // then rewritten as year-month-day hour:minute.
            DateTime current = Convert.ToDateTime(_endscore.room_ex_time);
            dateLabel.text = current.ToString("yyyy-MM-dd HH:mm");
            // Shown as played over maximum, e.g. "8 / 8".
            gamecountLabel.text = FriendTable.GetGameCount().ToString() + " / " + FriendTable.GetMaxGameCount().ToString();
            baseCountLabel.text = FriendTable.GetCurDifen().ToString();
        }

        #endregion
    }
}
