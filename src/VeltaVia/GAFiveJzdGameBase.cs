/*
 * Turns server command strings for a five-seat card round into named notifications, and keeps the
 * shared ddzproxyVar state in step with them. Each handler parses its cmd by character arithmetic
 * or Split, then writes seat indexes into ddzproxyVar: the king holders, the caller, the open-hand
 * seat, chuai and fan-chuai, and the friend card. Helpers such as Func_UpdateKing, Func_SetIcon
 * and Func_PlayFriendCardAnimation read those fields back to decide what to show. A value of -1 in
 * these seat fields is treated as unset by the checks, and seat 0 gets its own handling for
 * buttons, hand refresh and the "Q" play action. The BaseFunc_ methods at the end call the base
 * class versions directly, bypassing the overrides here.
 */
using System.Collections;
using System.Collections.Generic;
using VelneRel;
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PelleVex;
using System;
using UnityEngine;
using XLua;
namespace  VeltaVia
{
 /// <summary>
 /// Several overrides call the base version first and then add the five-seat handling, so the
 /// shared bar-game behaviour runs before anything below.
 /// </summary>
 public    class GAFiveJzdGameBase: GAJzdBarGameBase
  {
    public override void Func_Load()
    {
       
      base.Func_Load();
    }

    public override void Func_Init()
    {
      base.Func_Init();

    }

    /// <summary>
    /// Does not call the base version. It marks the desk as occupied and announces each filled seat
    /// other than index 0. It then hides the empty-desk menus and sets the background music before
    /// the continue-table request is sent.
    /// </summary>
    public override void Func_InitPlayerInfo()
    {

      ddzproxyVar.IsEmptyDeskVar = false;

      GameTable gameTable = TableMessageEvent.m_gameTable;
      for (var i = 0; i < gameTable.site_count; i++)
      {
        // Index 0 is skipped, so only the other seats get the show-person and name notifications.
        // With site_count 5, for example, indexes 1 to 4 are checked.
        if (i == 0) continue;
        var tableSiteByDSite = gameTable.GetTableSiteByDSite(i);
        // A seat with no table entry, or an entry with no player, is left untouched, so its name
        // label keeps whatever it showed before.
        if (tableSiteByDSite != null && tableSiteByDSite.m_player != null)
        {
          var gadeskInfoClass = new GADeskInfo(i, true);
          SendNotification("JzdDeskMediatorshow persion", gadeskInfoClass);
          var gadeskInfoClass2 = new GADeskInfo(i, tableSiteByDSite.m_player.username);
          SendNotification("JzdDeskMediatorshow other person name", gadeskInfoClass2);
        }
      }
      // Runs once after the loop, whatever the seats held.
      SendNotification("JzdMenuMediatorshowemptydeskmens", false);

      GAJzdSoundHelper.instance.Func_PlayBgMusic(false);

      RenvoVio.GameHall.GameClient.start_get_continueTable();

    }

    /// <summary>
    /// Starts a new deal. It clears bomb objects, the friend-card selection, every seat's labels,
    /// clocks, highlights, warning lights and played cards, and the local hand. Then it passes the
    /// dealt cards from cmd to the hand view and opens the lucky box.
    /// </summary>
    public override void Func_DealCards(string cmd)
    {
      SendNotification("JzdPokerMediatorclearbombcloneobj");

      // The proxy is reinitialised before the flags below are set, so the explicit values written
      // after this call are the ones that remain.
      ddzproxyVar.Func_Init();
      SendNotification("JzdPokerMediatorcancerseltfriendcard");
      ddzproxyVar.isShowSeltFriendCardUiVar = false;
      GAPokerManager.instance.jCountVar = 0;
      GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
      ddzproxyVar._nSetHeroHeadCountVar = 0;

      SendNotification("JzdMenuMediatorhidechupaibuttons");
      SendNotification("JzdMenuMediatorhide jiaofen button");
      SendNotification("JzdMenuMediatorshowwaitting", string.Empty);
      SendNotification("JzdDeskMediatorsetbtninstertingactive", true);

      SendNotification("LuckBoxMediatorsetbtnboxenable", true);
      SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);

      SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", true);
      SendNotification("JzdDeskMediatorhideeventicons");

      SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
      // Per-seat reset for every index below SiteCountVar. The same -1f clock value is also sent
      // per seat in Func_End and Func_DelayExcueCommandV.
      for (var index = 0; index < ddzproxyVar.SiteCountVar; index++)
      {
        SendNotification("JzdDeskMediatorsetnomalhead", index);
        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(index, string.Empty));
        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(index, -1f, false));
        SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(index, false));
        SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(index, false));
        SendNotification("JzdPokerMediatorclearsendpokerbysite", index);
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(index, AnmiName.chipai));
      }
      SendNotification("JzdHandPokerMediatorclearmyhandpoker");
      SendNotification("JzdHandPokerMediatorsetmypokerbg", true);

      ddzproxyVar.IsShowDipaiVar = false;

      // cmd gets no parsing beyond the ';' split. For example "a;b;c" reaches the hand view as a
      // three-entry array.
      var str = cmd;
      var strArray = str.Split(';');
      SendNotification("JzdHandPokerMediatorsend poker", strArray);

      SendNotification("openluckybox", LuckyType.Open);
      SendNotification("openluckybox", LuckyType.Update);

      // The exchange pop is shown only when the counter reads 0 at this point, and the increment
      // afterwards changes that. For example, a counter of 0 shows the pop and leaves 1, and a
      // deal that then reads 1 hides it.
      SendNotification("LuckBoxMediatorsetduihuafeipopactive", ddzproxyVar.ShouDuihuanHuafeiQipaoIndexVar == 0);
      ddzproxyVar.ShouDuihuanHuafeiQipaoIndexVar++;

      GAJzdSoundHelper.instance.Func_PlayEffectSound("07");

      SendNotification("ChallengTaskMediatorsettaskbarenable", true);
      GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
    }

    /// <summary>
    /// Base handling runs first. Without a comma, cmd's first character is a seat digit whose
    /// played cards are cleared. With a comma, the first two fields are the first and second king
    /// seats. For example, "2,4" stores 2 and 4, and Func_UpdateKing then plays the change effect
    /// for each of those seats not yet flagged.
    /// </summary>
    public override void Func_DealCommandsAtH(string cmd)
    {
      base.Func_DealCommandsAtH(cmd);
      if (!cmd.Contains(","))
      {
        // Only a single-digit seat can be read this way. An empty cmd throws on the index.
        int site = cmd[0] - '0';
        SendNotification("JzdPokerMediatorclearsendpokerbysite", site);
      }
      else
      {
        // Convert.ToInt32 throws on a non-numeric field, and a cmd with a comma but only one field
        // throws on split[1].
        var split = cmd.Split(',');
        ddzproxyVar.NfitstKingPosiVar = Convert.ToInt32(split[0]);
        ddzproxyVar.NsecondKingPosiVar = Convert.ToInt32(split[1]);
        Func_UpdateKing();
      }
    }
    /// <summary>
    /// Call round taken from the first character of an H command in Func_DealCommandsH.
    /// Func_DealCommandsI compares it with 3 when deciding who shows a type-0 call. It starts at 0.
    /// </summary>
    private int nCallRound = 0;
    /// <summary>
    /// Handles one seat's call action from a comma list. Field 0 is the seat, field 1 the action
    /// type, and fields 3 and 4 overwrite the first and second king seats. From field 5 on come
    /// extras: the friend card id for type 1 and the shown cards for type 3. Field 2 is not read,
    /// and any cmd with fewer than 5 fields throws. After the switch, shared follow-ups run by type
    /// range.
    /// </summary>
    public override void Func_DealCommandsI(string cmd) {
      var aarryl = cmd.Split(',');
      int type = Convert.ToInt32(aarryl[1]);
      int site = Convert.ToInt32(aarryl[0]);
      int call = Convert.ToInt32(aarryl[3]);
      int smSite = Convert.ToInt32(aarryl[4]);
      ddzproxyVar.NfitstKingPosiVar = call;
      ddzproxyVar.NsecondKingPosiVar = smSite;

      // A product that is not negative, together with equal values, means one value sits in both
      // king fields, and that value is stored as the nianliu seat. For example, 3 and 3 give a
      // product of 9 and store 3, and -1 and -1 give 1 and store -1.
      if ((ddzproxyVar.NfitstKingPosiVar * ddzproxyVar.NsecondKingPosiVar >= 0) &&
         (ddzproxyVar.NfitstKingPosiVar == ddzproxyVar.NsecondKingPosiVar))
      {
        ddzproxyVar.NnianLiuSiteVar = ddzproxyVar.NfitstKingPosiVar;
      }
      switch (type)
      {
        // For call rounds 0 to 2, only seat 0 shows the first label and sound. From round 3 on,
        // every seat's type-0 call shows them.
        case 0:
          if (nCallRound < 3)
          {
            if (site == 0)
            {
              SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.jzdfiveLable[0]));
              GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "04");
            }
          }
          else
          {
            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.jzdfiveLable[0]));
            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "04");
          }
          break;
        // Records the caller and the friend card id from field 5, and holds back the next table
        // message by 2 seconds. It blanks every other seat's label so that only the caller shows
        // the friend-call label.
        case 1:
          ddzproxyVar.NCallFriendSiteVar = site;
          TableMessageEvent.SetMessageDelayTime(2f);
          ddzproxyVar.seltfriendPokerIdVar = Convert.ToInt32(aarryl[5]);

          int friendPokerId = Convert.ToInt32(aarryl[5]);
          SendNotification("JzdPokerMediatorSHOWSELTFRIENDCARD", new GADeskInfo(site, friendPokerId));
          for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
          {
            if (i != site)
            {
              SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
            }
          }
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.jzdfiveLable[1]));
          GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "30");
          break;
        // Types 2 to 5 cast the numeric type straight to EventIcon and SpakeEffectType. For
        // example, type 2 selects whichever members of those enums have value 2.
        case 2:
          ddzproxyVar.NCallSiteVar = site;
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, (EventIcon)type));
          SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(site, (SpakeEffectType)type, true));
          SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
          GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "33");
          break;
        // Copies fields 5 onward into a new array. For example, 8 fields give a 3-entry array
        // holding fields 5, 6 and 7. With exactly 5 fields the array is empty, and fewer than 5
        // never get here because field 4 was already read.
        case 3:
          int index3 = 0;
          string[] arrayList = new string[aarryl.Length - 5];
          for (int i = 5; i < aarryl.Length; i++)
          {
            arrayList[index3] = aarryl[i];
            index3++;
          }
          ddzproxyVar.NmingpaiSiteVar = site;
          SendNotification("JzdPokerMediatorshowmingpai", new PokerInfo(site, arrayList));
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, (EventIcon)type));
          SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(site, (SpakeEffectType)type, true));
          SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
          GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "28");
          break;
        case 4:
          ddzproxyVar.NLiangWangSiteVar = site;
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, (EventIcon)type));
          SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(site, (SpakeEffectType)type, true));
          GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "36");
          break;
        case 5:
          ddzproxyVar.NJiuWangSiteVar = site;
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, (EventIcon)type));
          SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(site, (SpakeEffectType)type, true));
          GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "35");
          break;
        // Type is 6 here, so the label uses the second entry of TextInfo.chuai.
        // Func_SetChuaiAction then picks the seat the animation points at.
        case 6:
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, EventIcon.Chuai));
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, type == 0 ? TextInfo.chuai[0] : TextInfo.chuai[1]));
          ddzproxyVar.NChuaiSiteVar = site;
          Func_SetChuaiAction(site);
          break;
        // The animation runs from this seat toward the stored chuai seat, so it uses whatever case
        // 6 last wrote to NChuaiSiteVar. Type is 7, so the second fanchuai text is shown.
        case 7:
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, EventIcon.FanChuai));
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, type == 0 ? TextInfo.fanchuai[0] : TextInfo.fanchuai[1]));
          ddzproxyVar.NFanChuaiSiteVar = site;
          SendNotification("JzdDeskMediatorplaychuaianmition", new HeroInfo(site, ddzproxyVar.NChuaiSiteVar));
          GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site, "08");
          break;
      }
      // Any type from 1 up closes the friend-card selection. Type 0 leaves it open.
      if (type >= 1)
      {
        SendNotification("JzdPokerMediatorcancerseltfriendcard");
        ddzproxyVar.isShowSeltFriendCardUiVar = false;
      }
      // Types 2 and 3 drop the friend call. The caller and card id become -1, and both friend-card
      // views are then sent that -1.
      if ((type > 1) && (type < 4))
      {
        ddzproxyVar.NCallFriendSiteVar = -1;
        ddzproxyVar.seltfriendPokerIdVar = -1;

        SendNotification("JzdPokerMediatorshowfriendcardintop", new GADeskInfo(false, ddzproxyVar.seltfriendPokerIdVar));
        SendNotification("JzdPokerMediatorshowfriendcardanimition", new GADeskInfo(-1, ddzproxyVar.seltfriendPokerIdVar));
      }
      // Types 4 and up refresh the king effects, the single-holder nianliu effect and the
      // friend-card reveal.
      if (type > 3)
      {
        Func_UpdateKing();
        if ((ddzproxyVar.NfitstKingPosiVar >= 0) && (ddzproxyVar.NsecondKingPosiVar >= 0) &&
            (ddzproxyVar.NfitstKingPosiVar == ddzproxyVar.NsecondKingPosiVar))
        {
          // The nianliu talk effect plays only while IsPlayNianLiuEffectVar is false, and the flag
          // is then set, so repeat calls skip it. The background effect is sent on every
          // qualifying call.
          if (!ddzproxyVar.IsPlayNianLiuEffectVar)
          {
            SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(ddzproxyVar.NfitstKingPosiVar, SpakeEffectType.NianLiu, true));
            ddzproxyVar.IsPlayNianLiuEffectVar = true;
          }
          SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
        }
        Func_PlayFriendCardAnimation();
      }

      SendNotification("BubbleMediatorhide disconnection tip");
      // When the acting seat is 0, its call button is hidden and its clock set to zero, after the
      // shared handling above.
      if (site == 0)
      {
        SendNotification("JzdMenuMediatorhide jiaofen button");
        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(0, 0f, false));
      }
      SendNotification("JzdHandPokerMediatorRERFESHHANDPOKERS");

    }

    /// <summary>
    /// Writes the king, friend-caller, call, chuai, fan-chuai, jiuwang, liangwang and open-hand
    /// seat fields to the Unity log on one line.
    /// </summary>
    void PrintSite() {
      Debug.Log("ddzproxy.NfitstKingPosi:" + ddzproxyVar.NfitstKingPosiVar + ",ddzproxy.NsecondKingPosi" + ddzproxyVar.NsecondKingPosiVar + ",ddzproxy.NCallFriendSite:" + 
          ddzproxyVar.NCallFriendSiteVar + ",ddzproxy.NCallSite:" + ddzproxyVar.NCallSiteVar + ",ddzproxy.NChuaiSite:" + ddzproxyVar.NChuaiSiteVar + ",ddzproxy.NFanChuaiSit:" + ddzproxyVar.NFanChuaiSiteVar + ",ddzproxy.NJiuWangSite:" + 
          ddzproxyVar.NJiuWangSiteVar + ",ddzproxy.NLiangWangSite:" + ddzproxyVar.NLiangWangSiteVar + ",ddzproxy.NmingpaiSite:" + ddzproxyVar.NmingpaiSiteVar);
    }
    /// <summary>
    /// 查传处理（双王叫分抢庄翻踹）
    /// </summary>
    void Func_SetChuaiAction(int site)
    {
      // Later checks overwrite earlier ones, so the target priority is jiuwang, then mingpai, then
      // call, then liangwang, then first king. For example, a first king at 2 and a caller at 4
      // give 4. The animation and sound run only when a target exists and differs from the chuai
      // seat itself.
      int site2 = -1;
      if (ddzproxyVar.NfitstKingPosiVar != -1)
      {
        site2 = ddzproxyVar.NfitstKingPosiVar;
      }
      if (ddzproxyVar.NLiangWangSiteVar != -1)
      {
        site2 = ddzproxyVar.NLiangWangSiteVar;
      }
      if (ddzproxyVar.NCallSiteVar != -1)
      {
        site2 = ddzproxyVar.NCallSiteVar;
      }
      if (ddzproxyVar.NmingpaiSiteVar != -1)
      {
        site2 = ddzproxyVar.NmingpaiSiteVar;
      }
      if (ddzproxyVar.NJiuWangSiteVar != -1)
      {
        site2 = ddzproxyVar.NJiuWangSiteVar;
      }
      if ((site2 != -1) && (site2 != site)) {
        SendNotification("JzdDeskMediatorplaychuaianmition", new HeroInfo(site, site2));

        GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(site,"07");
      }
    }

    /// <summary>
    /// Plays each king holder's change effect at most once, using changeKingVar as a per-seat flag
    /// (0 not yet, 1 done). When one seat holds both kings only that seat is checked. Otherwise
    /// each king seat is checked on its own. For example, kings at 1 and 3 with all flags 0 set
    /// flags 1 and 3 and post two effects, and a second call posts none.
    /// </summary>
    public  void Func_UpdateKing()
    {
      if ((ddzproxyVar.NfitstKingPosiVar * ddzproxyVar.NsecondKingPosiVar >= 0) &&
          (ddzproxyVar.NfitstKingPosiVar == ddzproxyVar.NsecondKingPosiVar))
      {
        // The >= 0 test keeps -1 (unset) from being used as an index into changeKingVar.
        if (ddzproxyVar.NfitstKingPosiVar >= 0 && ddzproxyVar.changeKingVar[ddzproxyVar.NfitstKingPosiVar] == 0)
        {
          ddzproxyVar.changeKingVar[ddzproxyVar.NfitstKingPosiVar] = 1;
          SendNotification("JzdDeskMediatorshowchangeeffect", ddzproxyVar.NfitstKingPosiVar);
        }
      }
      else
      {
        if (ddzproxyVar.NfitstKingPosiVar >= 0 && ddzproxyVar.changeKingVar[ddzproxyVar.NfitstKingPosiVar] == 0)
        {
          ddzproxyVar.changeKingVar[ddzproxyVar.NfitstKingPosiVar] = 1;
          SendNotification("JzdDeskMediatorshowchangeeffect", ddzproxyVar.NfitstKingPosiVar);
        }
        if (ddzproxyVar.NsecondKingPosiVar >= 0 && ddzproxyVar.changeKingVar[ddzproxyVar.NsecondKingPosiVar] == 0)
        {
          ddzproxyVar.changeKingVar[ddzproxyVar.NsecondKingPosiVar] = 1;
          SendNotification("JzdDeskMediatorshowchangeeffect", ddzproxyVar.NsecondKingPosiVar);
        }
      }
    }

    /// <summary>
    /// Shows one kind of status by priority: the caller's icon, else the open-hand icon, else the
    /// liu and chuai icons when one seat holds both kings, else separate big and small king icons.
    /// isShow gates only the last case. Func_Restitution passes false when its recovered flag is
    /// not 1.
    /// </summary>
    public virtual void Func_SetIcon(bool isShow = true) {
      if (ddzproxyVar.NCallSiteVar != -1)
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NCallSiteVar, EventIcon.Call));
      }
      else if (ddzproxyVar.NmingpaiSiteVar != -1)
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NmingpaiSiteVar, EventIcon.Ming));
      }
      else if ((ddzproxyVar.NfitstKingPosiVar >= 0) && (ddzproxyVar.NsecondKingPosiVar >= 0) &&
               (ddzproxyVar.NfitstKingPosiVar == ddzproxyVar.NsecondKingPosiVar))
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NfitstKingPosiVar, EventIcon.Liu));
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NChuaiSiteVar, EventIcon.Chuai));
      }
      else
      {
        if (ddzproxyVar.NfitstKingPosiVar != -1 && isShow)
        {
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NfitstKingPosiVar, EventIcon.Dawang));
        }
        if (ddzproxyVar.NsecondKingPosiVar != -1 && isShow)
        {
          SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NsecondKingPosiVar, EventIcon.Xiaowang));
        }
      }
    }

    /// <summary>
    /// Ends the calling phase and ignores cmd. Setting _isJiaofenOver makes the next Func_CardEvent
    /// blank the labels of seats still holding cards. Icons are redrawn through Func_SetIcon with
    /// isShow true.
    /// </summary>
    public override void Func_GetCard(string cmd)
    {
      SendNotification("JzdMenuMediatorshowwaitinglable", -1);
      SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(0, SpakeEffectType.GameStart, true));
      _isJiaofenOver = true;
      SendNotification("JzdMenuMediatorhide jiaofen button");
      ddzproxyVar.NJiaoFenRoundVar = -1;
      Func_SetIcon(true);
      SendNotification("JzdHandPokerMediatorRERFESHHANDPOKERS"); 
      for (var i = 0; i < ddzproxyVar.SiteCountVar; i++)
      {
        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
      }
      ddzproxyVar.isShowSeltFriendCardUiVar = false;
    }

    /// <summary>
    /// The first character is the call-round digit stored in nCallRound. Any round above 0 closes
    /// the score buttons and clears the friend selection. Round 9 may carry a friend card id after
    /// the digit: "937" passes 37 to the cancel notification, and a bare "9" sends none. A comma
    /// anywhere sends the whole cmd to the five-seat call buttons.
    /// </summary>
    public override void Func_DealCommandsH(string cmd)
    {
      nCallRound = cmd[0] - '0';
      if (nCallRound > 0)
      {
        SendNotification("JzdMenuMediatorclosecallscorebuttons", 1);
        if (nCallRound == 9)
        {
          string tmpStr = cmd.Substring(1);
          if (!string.IsNullOrEmpty(tmpStr))
          {
            int friendPokerId = Convert.ToInt32(tmpStr);

            SendNotification("JzdPokerMediatorcancerseltfriendcard", friendPokerId);
          }
          else
          {
            SendNotification("JzdPokerMediatorcancerseltfriendcard");
          }
        }
        else
        {
          SendNotification("JzdPokerMediatorcancerseltfriendcard");
        }
        SendNotification("JzdPokerMediatorSHOWSELTFRIENDCARD", new GADeskInfo(-1, -1));
        // The first argument is true only while the friend-card reveal animation has not yet
        // played.
        SendNotification("JzdPokerMediatorshowfriendcardintop", new GADeskInfo(!ddzproxyVar.IsPlayFriendCardAnimationVar, ddzproxyVar.seltfriendPokerIdVar));
      }
      if (cmd.Contains(","))
      {
        SendNotification("JzdMenuMediatorshowjzdfivecallbuttons", cmd);
      }
    }

    /// <summary>
    /// Waits 0.2 s, then posts one look notification per seat, 0.1 s apart. nPos -1 makes each seat
    /// look at itself, and any other value makes every seat look at nPos. With 5 seats the last
    /// post comes about 0.7 s after the start. Callers run it through Main.instance.StartCoroutine.
    /// </summary>
    public override IEnumerator Func_PlayLook(int nPos)
    {
      yield return new WaitForSeconds(0.2f);
      for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
      {
        yield return new WaitForSeconds(0.1f);
        if (nPos != -1)
        {
          SendNotification("JzdDeskMediatorplaylookanybody", new HeroInfo(i, nPos));
        }
        else
        {
          SendNotification("JzdDeskMediatorplaylookanybody", new HeroInfo(i, i));
        }
      }
    }

    /// <summary>
    /// The first character is the seat. A one-character cmd is a pass. Otherwise the form is
    /// "&lt;seat&gt;&lt;cards&gt;;type;index;son", with a fifth field for type 9. For example,
    /// "212,13;1;5;0" is seat 2 playing cards 12 and 13 with type 1, index 5 and son 0.
    /// </summary>
    public override void Func_PlayCard(string cmd) {
      var vstr = cmd;
      int site = vstr[0] - '0';
      SendNotification("JzdMenuMediatorshowwaitting", string.Empty);
      SendNotification("JzdPokerMediatorshowheitao4animition", -1);
      SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(site, -1f, false));
      AnmiName anmiName = AnmiName.Idle;

      if (site == 0)
      {
        SendNotification("JzdHandPokerMediatorrestmypokerposition");
        SendNotification("JzdMenuMediatorhidechupaibuttons");
        SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
      }
      else
      {
        SendNotification("BubbleMediatorhide disconnection tip");
      }
      // A pass delays the next table message by 0.25 s, plays the pass sound, clears the seat's
      // played cards and shows the pass label.
      if (vstr.Length == 1)
      {
        RenvoVio.GameHall.TableMessageEvent.SetMessageDelayTime(0.25f);
        GAJzdSoundHelper.instance.Func_PlayCardSound(8, 3, site, false);
        SendNotification("JzdDeskMediatorshowyaotouanmition", new HeroInfo(site, true));
        SendNotification("JzdPokerMediatorclearsendpokerbysite", site);
        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.buchu));

        // A seat with no cards left that is the one stored by Func_ShowFirst goes idle, and every
        // other seat returns to the chipai animation.
        if ((ddzproxyVar.cardNum[site] <= 0) && (site == ddzproxyVar.NfirstOnePosiVar))
        {
          anmiName = AnmiName.Idle;
        }
        else
        {
          anmiName = AnmiName.chipai;
        }
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(site, anmiName));
      }
      else
      {
        var strArray = vstr.Split(';');
        int type = int.Parse(strArray[1]);
        int index = int.Parse(strArray[2]);
        int son = int.Parse(strArray[3]);
  

        var tempSend = strArray[0].Substring(1);

        SendNotification("JzdPokerMediatorshowsendpokers", new PokerInfo(site, tempSend, type));

        var vstrArray2 = tempSend.Split(',');
        // The seat's count drops by the number of comma fields. For example, "12,13" subtracts 2.
        ddzproxyVar.cardNum[site] -= vstrArray2.Length;
        for (var i = 0; i < vstrArray2.Length; i++) {
          // Each played card is compared as text with the friend card id. The first match plays
          // the reveal and sets IsPlayFriendCardAnimationVar, so later matches only update the top
          // view.
          if (vstrArray2[i] == ddzproxyVar.seltfriendPokerIdVar.ToString()) {		
            int friendPokerId = Convert.ToInt32(vstrArray2[i]);
            if (!ddzproxyVar.IsPlayFriendCardAnimationVar) {
              SendNotification("JzdPokerMediatorshowfriendcardanimition", new GADeskInfo(site, friendPokerId));
              ddzproxyVar.IsPlayFriendCardAnimationVar = true;
            }			
            SendNotification("JzdPokerMediatorshowfriendcardintop", new GADeskInfo(false, ddzproxyVar.seltfriendPokerIdVar));
          }
        }
     
        if (type == 9) {
          // Re-splits cmd without the seat character, so field 4 here is the fifth ';' field. For
          // example, "212,13;9;5;0;3" gives bomb seat 3, and "2,3" is then posted.
          var bombstrArray = cmd.Substring(1).Split(';');
    
          
         ddzproxyVar.IsSendDuiHong4Var = true;
          ddzproxyVar._bombsiteVar = int.Parse(bombstrArray[4]);

          string bombstr2 = site + "," + ddzproxyVar._bombsiteVar;
          SendNotification("JzdPokerMediatorplaygetbombpokeranmition", bombstr2);
        } else if (ddzproxyVar.NfirstOnePosiVar != -1) {
          SendNotification("JzdPokerMediatorclearsendpokerbysite", ddzproxyVar.NfirstOnePosiVar);
        }
     
      
        // The playing seat gets chupai. Every other seat gets idle if it is the empty-handed first
        // finisher, otherwise chipai.
        for (var i = 0; i < ddzproxyVar.SiteCountVar; i++)
        {
          if (i != site)
          {
            if ((ddzproxyVar.cardNum[i] <= 0) && (i == ddzproxyVar.NfirstOnePosiVar))
            {
              anmiName = AnmiName.Idle;
            }
            else
            {
              anmiName = AnmiName.chipai;
            }
          }
          else
          {
            anmiName = AnmiName.chupai;
          }
          SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, anmiName));
        }

        if (site == 0)
        {
          GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
          // When seat 0's count reaches exactly 0, its hand and background are cleared and "Q" is
          // sent. Func_ShowUserTalk does the same during recovery.
          if (ddzproxyVar.cardNum[0] == 0)
          {
            SendNotification("JzdHandPokerMediatorclearmyhandpoker");
            SendNotification("JzdHandPokerMediatorsetmypokerbg", false);

            RenvoVio.GameHall.GameClient.sendPlayAction("Q");
          }
        }
        if (ddzproxyVar.NfirstOnePosiVar != site)
        {
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, string.Empty));
        }

        GAJzdSoundHelper.instance.Func_PlayCardSound(type, index, site, son == 1);
      }
    }


    /// <summary>
    /// Walks the seats after site in circular order over five fixed seats. For example, site 3
    /// checks 4, 0, 1, 2 and then 3. It returns at the first seat whose played-card list in
    /// GAPokerManager is not empty, and blanks the label of each earlier seat that still holds
    /// cards. Wrapping above 4 fixes the count at five whatever SiteCountVar says.
    /// </summary>
    public void Func_ClearText(int site)
    {
      // seatInPlayer[n] equals n, so the lookup below uses nextPlayerSite directly as the seat.
      int[] seatInPlayer = { 0, 1, 2, 3, 4 };
      int nextPlayerSite = site + 1;
      if (nextPlayerSite > 4)
      {
        nextPlayerSite = 0;
      };
      GAPokerManager pokerManager = GAPokerManager.instance;
      for (int i = 0; i < seatInPlayer.Length; i++)
      {
        if (pokerManager.Func_GetCurParentPokerList(seatInPlayer[nextPlayerSite]).Count > 0)
        {
          return;
        };
        if (ddzproxyVar.cardNum[nextPlayerSite] > 0)
        {
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nextPlayerSite, string.Empty));
        }
        nextPlayerSite += 1;
        if (nextPlayerSite > 4)
        {
          nextPlayerSite = 0;
        }
      }

    }

    /// <summary>
    /// Rebuilds the table after a reconnect from cmd without its first character, split on ';'.
    /// Field 1 is the show flag, fields 4 onward hold each seat's last action, fields 9 to 19
    /// restore the seat fields and friend card id, and an optional field 20 holds the open-hand
    /// cards. A loading panel and an input lock named "recoverygame" come first, and
    /// Func_WaitUnlock is started last.
    /// </summary>
    public override void Func_Restitution(string cmd)
    {
      bool isplay = false;
      var vstr = cmd.Substring(1);
      var vstrArray = vstr.Split(';');

      GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");

      GAUILoading.InstanceVar.Func_Show("recoverygame");
      GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
      GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
      // At least 20 fields are needed, since index 19 is read without a length check.
      int shouldShowDipai = System.Convert.ToInt32(vstrArray[1]);

      SendNotification("JzdMenuMediatorhidechupaibuttons");

      SendNotification("JzdMenuMediatorhide chuai button");
      SendNotification("JzdMenuMediatorhide fan chuai button");
      SendNotification("JzdMenuMediatorhide jiaofen button");
      SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
      SendNotification("JzdDeskMediatorhideeventicons");
      ddzproxyVar.NfitstKingPosiVar = System.Convert.ToInt32(vstrArray[9]);
      ddzproxyVar.NsecondKingPosiVar = System.Convert.ToInt32(vstrArray[10]);
      ddzproxyVar.seltfriendPokerIdVar = System.Convert.ToInt32(vstrArray[11]);
      ddzproxyVar.NHeiTao4SiteVar = System.Convert.ToInt32(vstrArray[12]);
      ddzproxyVar.NCallFriendSiteVar = System.Convert.ToInt32(vstrArray[13]);
      ddzproxyVar.NCallSiteVar = System.Convert.ToInt32(vstrArray[14]);
      ddzproxyVar.NmingpaiSiteVar = System.Convert.ToInt32(vstrArray[15]);
      ddzproxyVar.NLiangWangSiteVar = System.Convert.ToInt32(vstrArray[16]);
      ddzproxyVar.NJiuWangSiteVar = System.Convert.ToInt32(vstrArray[17]);
      ddzproxyVar.NChuaiSiteVar = System.Convert.ToInt32(vstrArray[18]);
      ddzproxyVar.NFanChuaiSiteVar = System.Convert.ToInt32(vstrArray[19]);
        ddzproxyVar.bFengBtnVar = false;
     
      SendNotification("JzdPokerMediatorSHOWSELTFRIENDCARD", new GADeskInfo(-1, -1));

      SendNotification("JzdSettlementMediatorshowspecialbgeffect", false);
      SendNotification("JzdPokerMediatorshowmingpai", null);

      if (vstrArray[1] == "1")
      {
        ddzproxyVar.isShowSeltFriendCardUiVar = false;
      }
      SendNotification("JzdPokerMediatorcancerseltfriendcard");

      if (ddzproxyVar.cardNum[0] == 0)
      {
        SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
      }


      // Copies each seat's state from fields 4 to 4 + SiteCountVar - 1. With 5 seats that is
      // fields 4 to 8, just before the seat fields at 9.
      string[] index = new string[ddzproxyVar.SiteCountVar];
      for (var i = 0; i < index.Length; i++)
      {
        index[i] = vstrArray[4 + i];
      }

      for (var i = 0; i < index.Length; i++)
      {
        
        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1f, false));
        // The label is kept only when the seat has no cards, the part has not ended, the round is
        // playing and its state is "-3". Any other combination blanks it.
        if (
          (ddzproxyVar.cardNum[i] > 0) ||
          RenvoVio.BaseCom.GameClient.IsPartEnd() ||
          (!ddzproxyVar.IsOnPlayingVar) ||
          (index[i] != "-3")) {
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
        
        }

        SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
        SendNotification("JzdDeskMediatorsetnomalhead", i);
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
      }

      Func_PlayFriendCardAnimation();
      if (ddzproxyVar.NfitstKingPosiVar != -1)
      {
        SendNotification("JzdDeskMediatorsetheroheadnoanmation", ddzproxyVar.NfitstKingPosiVar);
      }
      if (ddzproxyVar.NsecondKingPosiVar != -1)
      {
        SendNotification("JzdDeskMediatorsetheroheadnoanmation", ddzproxyVar.NsecondKingPosiVar);
      }
      // isplay records whether any special effect was switched on, so background music is
      // restarted below only when none was.
      if (ddzproxyVar.NCallSiteVar != -1)
      {
        isplay = true;
        SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
      }
      if (ddzproxyVar.NLiangWangSiteVar != -1)
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NLiangWangSiteVar, EventIcon.Liang));
      }
      if (ddzproxyVar.NJiuWangSiteVar != -1)
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NJiuWangSiteVar, EventIcon.Jiu));
      }
      if (ddzproxyVar.NChuaiSiteVar != -1)
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NChuaiSiteVar, EventIcon.Chuai));
      }
      if (ddzproxyVar.NFanChuaiSiteVar != -1)
      {
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NFanChuaiSiteVar, EventIcon.FanChuai));
      }
      // The open-hand cards are restored only when a mingpai seat is set and field 20 exists.
      if ((ddzproxyVar.NmingpaiSiteVar != -1) && (vstrArray.Length > 20))
      {
        var tempStr = vstrArray[20].Split(',');
        SendNotification("JzdPokerMediatorshowmingpai", new PokerInfo(ddzproxyVar.NmingpaiSiteVar, tempStr));
        SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
        isplay = true;
      }


      // Setting IsPlayNianLiuEffectVar here keeps Func_DealCommandsI and Func_DelayExcueCommandAtY
      // from replaying the nianliu talk effect after recovery.
      if ((ddzproxyVar.NfitstKingPosiVar != -1) &&
          (ddzproxyVar.NsecondKingPosiVar != -1) &&
          (ddzproxyVar.NfitstKingPosiVar == ddzproxyVar.NsecondKingPosiVar))
      {
        ddzproxyVar.NnianLiuSiteVar = ddzproxyVar.NfitstKingPosiVar;
        ddzproxyVar.IsPlayNianLiuEffectVar = true;
        SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
        isplay = true;
      }
      
      // Reads the same per-seat fields 4 onward, showing played cards and adjusting seat 0's
      // count.
      Func_ShowUserTalk(vstrArray);
      Func_SetIcon(shouldShowDipai == 1);
      if (ddzproxyVar.IsOnPlayingVar && !isplay)
      {
        GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
      }
      ddzproxyVar._isShowHeitao4Var = shouldShowDipai == 1 ? true : false;
      
      SendNotification("JzdPokerMediatorshowheitao4animition", -1);
      SendNotification("JzdMenuMediatorshowwaitting", string.Empty);
      // The feng flag is recomputed only when the first-finisher seat differs from the previous
      // one.
      if (ddzproxyVar.NpreFirstOnePosiVar != ddzproxyVar.NfirstOnePosiVar)
      {
        Func_SetFengButtonFlag(ddzproxyVar.NfirstOnePosiVar);
      }
      Main.instance.StartCoroutine(Func_WaitUnlock());

    }

    /// <summary>
    /// Runs only for a friend card id above 0. Once the second king seat is known and the reveal
    /// has not played, the reveal seat is the king holder that is not the caller. For example,
    /// kings at 2 and 4 with caller 2 reveal at 4, and with caller 1 they reveal at 2. While the
    /// second king seat is negative, the top view gets true. Once the reveal has played, it gets
    /// false.
    /// </summary>
    public void Func_PlayFriendCardAnimation()
    {
      if (ddzproxyVar.seltfriendPokerIdVar > 0)
      {
        if ((ddzproxyVar.NsecondKingPosiVar >= 0) && !ddzproxyVar.IsPlayFriendCardAnimationVar)
        {
          var site = (ddzproxyVar.NCallFriendSiteVar == ddzproxyVar.NfitstKingPosiVar)
            ? ddzproxyVar.NsecondKingPosiVar
            : ddzproxyVar.NfitstKingPosiVar;
          SendNotification("JzdPokerMediatorshowfriendcardanimition",
            new GADeskInfo(site, ddzproxyVar.seltfriendPokerIdVar));
          SendNotification("JzdPokerMediatorshowfriendcardintop",
            new GADeskInfo(false, ddzproxyVar.seltfriendPokerIdVar));
              ddzproxyVar.IsPlayFriendCardAnimationVar = true;
        }
        if (ddzproxyVar.NsecondKingPosiVar < 0)
        {
          SendNotification("JzdPokerMediatorshowfriendcardintop",
            new GADeskInfo(true, ddzproxyVar.seltfriendPokerIdVar));
        }

        if (ddzproxyVar.IsPlayFriendCardAnimationVar)
        {
          SendNotification("JzdPokerMediatorshowfriendcardintop",
            new GADeskInfo(false, ddzproxyVar.seltfriendPokerIdVar));
        }
      }
    }

    /// <summary>
    /// Reads seat n's state from operArr[4 + n]. "-1" is a pass that clears cards and shows the
    /// pass label, "-2" shows nothing, and any other value is a comma list of played cards. For
    /// seat 0 the played count is subtracted from cardNum[0]. For example, "5,6,7" subtracts 3, and
    /// reaching exactly 0 sends "Q".
    /// </summary>
    public override void Func_ShowUserTalk(string[] operArr)
    {
      for (var n = 0; n < ddzproxyVar.SiteCountVar; n++) {
        var index6 = 4 + n;
        var state = operArr[index6];
        if (state == "-1") {
          SendNotification("JzdPokerMediatorclearsendpokerbysite", n);
          SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(n, TextInfo.buchu));
        }
        if ((state != "-2") && (state != "-1")) {
          // Shown cards mark the heitao4 animation as done, so Func_CardEvent will not start it.
          ddzproxyVar._isShowHeitao4Var = true;
          SendNotification("JzdPokerMediatorshowsendpokers", new PokerInfo(n, state));
          if (n == 0) {
            GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
            var strArray = state.Split(',');
            ddzproxyVar.cardNum[0] -= strArray.Length;
            if (ddzproxyVar.cardNum[0] == 0) {
              SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
              RenvoVio.GameHall.GameClient.sendPlayAction("Q");
            }
          }
        }
      }
    }

    /// <summary>
    /// The body is empty, so calls through this class do nothing.
    /// BaseFunc_ShowUserTalkInJiaofenState still reaches the base version.
    /// </summary>
    public override void Func_ShowUserTalkInJiaofenState(string[] operArr,bool isjiaofenover)
    {

    }


    /// <summary>
    /// Starts a seat's turn. Character 0 is a type digit, character 1 the seat digit, and the rest
    /// is a clock value. For example, "1215" is type 1, seat 2 and 15 for the clock. A type of 5 or
    /// more sets IsYaobuqiVar and is reduced by 5, so 6 becomes 1.
    /// </summary>
    public override void Func_CardEvent(string cmd)
    {
      var vstr = cmd;
      
      var type = vstr[0] - '0';
      var site = vstr[1] - '0';


      SendNotification("JzdMenuMediatorshowwaitting", string.Empty);

     



      // type is still the raw digit here, so 6 does not count as 1. The first turn after
      // Func_GetCard clears _isJiaofenOver, so later turns skip this block unless the type is 1.
      if ((_isJiaofenOver) || (type == 1))
      {
        
        _isJiaofenOver = false;

        for (var i = 0; i < ddzproxyVar.SiteCountVar; i++)
        {
          if (ddzproxyVar.cardNum[i] > 0)
          {
            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
          }
          SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
        }
      }
      SendNotification("JzdPokerMediatorcancerseltfriendcard");
      ddzproxyVar.isShowSeltFriendCardUiVar = false;

      Func_ClearText(site);

      ddzproxyVar.NWhichtalkVar = site;
      if (type >= 5)
      {
        ddzproxyVar.IsYaobuqiVar = true;
        type -= 5;
      }
      else
      {
        ddzproxyVar.IsYaobuqiVar = false;
      }

      SendNotification("ChallengTaskMediatorsettaskbarenable", !(site == 0));
      SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);

      var vstr2 = vstr.Substring(2);

      // Seat 0's clock is a fifth of the current play time. For example, 30 gives 6.
      float tempTime = RenvoVio.BaseCom.GameClient.GetCurrentPlayTime() * 0.2f;
      if (site != ddzproxyVar.NfirstOnePosiVar)
      {
        
        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, string.Empty));
      }

      if (ddzproxyVar.cardNum[site] > 0) {
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(site, AnmiName.daiji));
      }
      else if (site == ddzproxyVar.NfirstOnePosiVar) {
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(site, AnmiName.Idle));
      }


      if (site == 0)
      {
        // A '-' in the rest keeps the third clock flag false. Otherwise it is true unless
        // IsTuoGuanIngVar is set.
        if (vstr2.Contains("-"))
        {
          SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(site, tempTime, false));
        }
        else
        {
          SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(site, tempTime, !ddzproxyVar.IsTuoGuanIngVar));
        }
      }
      else
      {
        // Other seats parse the rest as the clock time, and a non-numeric rest throws.
        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(site, float.Parse(vstr2), true));
      }

      // A seat that just bombed keeps its played cards. Any other seat's cards are cleared and the
      // bomb seat is reset to -1.
      if (site != ddzproxyVar._bombsiteVar)
      {
        SendNotification("JzdPokerMediatorclearsendpokerbysite", site);
        ddzproxyVar._bombsiteVar = -1;
      }

      SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(site, true));

      Main.instance.StartCoroutine(Func_PlayLook(site));
      SendNotification("LuckBoxMediatorsetbtnboxenable", !(site == 0));
      SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", !(site == 0));
      // Seat 0 gets the yaobuqi button (unless IsTuoGuanIngVar is set) or the play buttons, with
      // true only for adjusted type 1. Other seats have those buttons hidden.
      if (ddzproxyVar.IsYaobuqiVar)
      {
        if (site == 0)
        {
          if (!ddzproxyVar.IsTuoGuanIngVar)
          {
            SendNotification("JzdMenuMediatorshowyapbuqibtn");
          }
          SendNotification("InterestingMediatorBouncePage");
        }
        else
        {
          SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
        }
      }
      else
      {
        if (site == 0)
        {
          SendNotification("InterestingMediatorBouncePage");
          if (!ddzproxyVar.IsTuoGuanIngVar)
          {
            SendNotification("JzdMenuMediatorshowchupaibuttons", (type == 1) ? true : false);
          }
        }
        else
        {
          SendNotification("JzdMenuMediatorhidechupaibuttons");
        }
        // The heitao4 animation starts at most once while _isShowHeitao4Var stays true.
        // Func_DelayExcueCommandL sets it back to false.
        if (!ddzproxyVar._isShowHeitao4Var)
        {
          SendNotification("JzdPokerMediatorshowheitao4animition", site);
          ddzproxyVar._isShowHeitao4Var = true;
        }
      }

    }

    public override void Func_CleatTable()
    {
      base.Func_CleatTable();
      
    }

    /// <summary>
    /// cmd is a seat digit followed by a card value. 54 makes the seat the first king holder with
    /// the big-king icon. 53 and every other value make it the second holder with the small-king
    /// icon. For example, "354" marks seat 3.
    /// </summary>
    public override void Func_DaGuoDi(string cmd)
    {
      base.Func_DaGuoDi(cmd);
      int site = cmd[0] - '0';
      int val = Convert.ToInt32(cmd.Substring(1));
      if (val == 54)
      {
        ddzproxyVar.NfitstKingPosiVar = site;
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, EventIcon.Dawang));
      }
      else if (val == 53)
      {
        ddzproxyVar.NsecondKingPosiVar = site;
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, EventIcon.Xiaowang));
      }
      else
      {
        ddzproxyVar.NsecondKingPosiVar = site;
        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(site, EventIcon.Xiaowang));
      }
      Func_UpdateKing();
    }

    public override void Func_DealCommandsAtY(string cmd)
    {
      // The seat is handled 1 s later by Func_DelayExcueCommandAtY, which receives cmd unchanged.
      CoroutineManager.Instance.Play(1f, Func_DelayExcueCommandAtY, cmd);
    }

    public virtual void Func_DelayExcueCommandAtY(object cmd)
    {
      // cmd must be the seat number as text. Convert.ToInt32 throws on anything else.
      var site = Convert.ToInt32(cmd);
      ddzproxyVar.NnianLiuSiteVar = site;
      if (!ddzproxyVar.IsPlayNianLiuEffectVar)
      {
        SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(site, SpakeEffectType.NianLiu, true));
        ddzproxyVar.IsPlayNianLiuEffectVar = true;
      }
      SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
      Func_SetIcon(true);
    }


    /// <summary>
    /// Runs only for a non-empty cmd containing ';', with one entry per seat. Seat 0 sends "0" or a
    /// comma list of its cards. For other seats, "0" means empty, the open-hand seat sends its
    /// cards and the rest send a count. For example, "3,4,5;-1;7;0" sets seat 0 to 3, skips seat 1,
    /// sets seat 2 to 7 and seat 3 to 0.
    /// </summary>
    public override void Func_UpdateCards(string cmd)
    {
      var vstr = cmd;
      if (!(string.IsNullOrEmpty(vstr) || !vstr.Contains(";")))
      {
        var strArray = vstr.Split(';');
        for (int i = 0; i < strArray.Length; i++)
        {
          if (strArray[i].ToString() != "-1")
          {
            if (i == 0)
            {
              if (strArray[i] == "0")
              {
                ddzproxyVar.cardNum[i] = 0;
              }
              else
              {
                ddzproxyVar.cardNum[i] = strArray[i].Split(',').Length;
              }

              SendNotification("JzdHandPokerMediatorupdatecards", strArray[i]);

              SendNotification("JzdHandPokerMediatorsetmypokerbg", true);
            }
            else if (strArray[i] == "0")
            {
              ddzproxyVar.cardNum[i] = 0;
              // Seat-count views are indexed from seat 1, so seat i is sent as i - 1. For example,
              // seat 2 goes to view 1.
              SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(i - 1, 0));
              SendNotification("JzdPokerMediatorshowmingpai", null);
            }
            else if (ddzproxyVar.NmingpaiSiteVar == i)
            {
              var array = strArray[ddzproxyVar.NmingpaiSiteVar].Split(',');
              ddzproxyVar.cardNum[ddzproxyVar.NmingpaiSiteVar] = array.Length;
              SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(i - 1, array.Length));
              // The open-hand seat's cards are shown in reverse order of how they arrive.
              array = Func_ArrayReverse(array);
              SendNotification("JzdPokerMediatorshowmingpai", new PokerInfo(ddzproxyVar.NmingpaiSiteVar, array));
            }
            else
            {
              ddzproxyVar.cardNum[i] = System.Convert.ToInt32(strArray[i]);
              SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(i - 1, ddzproxyVar.cardNum[i]));
            }
          }
          else if ( i == 0)
          {
            // A "-1" for seat 0 refreshes the hand view and takes the count from lMyPokerVar.
            SendNotification("JzdHandPokerMediatorRERFESHHANDPOKERS");
            ddzproxyVar.cardNum[0] = GAPokerManager.instance.lMyPokerVar.Count;
          }
        }
      }
    }

    /// <summary>
    /// Returns a new array in reverse order and leaves the input unchanged. For example,
    /// ["a","b","c"] gives ["c","b","a"]. A null or empty input returns null.
    /// </summary>
    public string[] Func_ArrayReverse(string[] arr)
    {
      if (arr == null || arr.Length == 0)
      {
        return null;
      }
      var len = arr.Length;
      string[] newarr = new string[len];
      int j = 0;
      for (var i = len - 1; i >= 0; i--)
      {
        newarr[j] = arr[i];
        j++;
      }
      return newarr;
    }


    /// <summary>
    /// Clears the round: resets the proxy, sends "Q" and hides every button, icon, hand and
    /// per-seat view.
    /// </summary>
    public override void Func_End()
    {
      ddzproxyVar.Func_Init();
      RenvoVio.GameHall.GameClient.sendPlayAction("Q");
      SendNotification("JzdPokerMediatorshowheitao4animition", -1);
      SendNotification("JzdPokerMediatorshowfriendcardanimition", new GADeskInfo(-1, -1));
      SendNotification("JzdPokerMediatorSHOWSELTFRIENDCARD", new GADeskInfo(-1, -1));
      SendNotification("JzdPokerMediatorshowfriendcardintop", new GADeskInfo(false, ddzproxyVar.seltfriendPokerIdVar));
      SendNotification("JzdPokerMediatorshowmingpai", null);

      SendNotification("JzdMenuMediatorhidechupaibuttons");

      SendNotification("JzdMenuMediatorhide chuai button");
      SendNotification("JzdMenuMediatorhide fan chuai button");
      SendNotification("JzdMenuMediatorhide jiaofen button");
      SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
      SendNotification("JzdDeskMediatorhideeventicons");
      SendNotification("JzdDeskMediatorhidealldizhuicon");
      SendNotification("JzdHandPokerMediatorclearmyhandpoker");
      SendNotification("JzdMenuMediatorshowwaitinglable", -1);
      SendNotification("JzdPokerMediatorcancerseltfriendcard");
      SendNotification("JzdHandPokerMediatorsetmypokerbg", false);

      for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
      {
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
        SendNotification("JzdDeskMediatorsetnomalhead", i);
        SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1f, false));

        // Seat-count views exist for indexes 0 to SiteCountVar - 2, matching the i - 1 offset used
        // in Func_UpdateCards.
        if (i < (ddzproxyVar.SiteCountVar - 1))
        {
          SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(i, -1));
        }
        if (i > 0 )
        {
          
          // Reads IsOnPlayingVar and cardNum after the Func_Init call at the top of this method.
          // For seats 1 and up, the warning light stays only when playing with 1 to 3 cards left.
          if ((!ddzproxyVar.IsOnPlayingVar) || (ddzproxyVar.cardNum[i] > 3)
            || (ddzproxyVar.cardNum[i] <= 0))
          {
            SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
          }
        }
      }
      SendNotification("JzdSettlementMediatorclosesettlement");

      // The null check skips the head-scale stop when the script instance is not present.
      if (GAJzdChangeHeroScript.Instance != null)
      {
        GAJzdChangeHeroScript.Instance.Func_StopWaitheadScale();
      }

      SendNotification("JzdMenuMediatorHIDEALLUSERTALKEFFECT");
      SendNotification("JzdSettlementMediatorshowspecialbgeffect", false);
    }

    public override void Func_Settlement(string str)
    {
      // The operation buttons are hidden before the base settlement runs.
      SendNotification("JzdMenuMediatorsetalloperbuttonhide");
      base.Func_Settlement(str);
      ddzproxyVar.isShowSeltFriendCardUiVar = false;
    }


    /// <summary>
    /// cmd is a comma list of per-seat scores. A positive score plays the win animation. A negative
    /// score plays the loss animation, except for NDizhuSiteVar. Zero plays neither. For example,
    /// "10,-5,-5,0,0" with dizhu seat 1 gives seat 0 a win, seat 2 a loss and seat 1 nothing.
    /// Per-round flags and counters are reset first.
    /// </summary>
    public override void Func_DelayExcueCommandL(object cmd)
    {
      SendNotification("JzdSettlementMediatorshowspecialbgeffect", false);
      ddzproxyVar._isShowHeitao4Var = false;
      ddzproxyVar.NfirstOnePosiVar = -1;
      ddzproxyVar.NYaofengCountVar = 0;
      SendNotification("InterestingMediatorBouncePage");
      ddzproxyVar._nSetHeroHeadCountVar = 0;
      GAPokerManager.instance.jCountVar = 0;
      var array = cmd.ToString().Split(',');
      Main.instance.StartCoroutine(Func_PlayLook(-1));
      for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
      {
        int num = System.Convert.ToInt32(array[i]);
        if (num > 0)
        {
          SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));
        }
        else if (num < 0 && ddzproxyVar.NDizhuSiteVar != i)
        {
          SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
        }
        SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
      }
      SendNotification("JzdSettlementMediatorshowsettlementscore", array);

      ddzproxyVar.IsShowDipaiVar = false;
      ddzproxyVar.IsTuoGuanIngVar = false;

      SendNotification("JzdDeskMediatorhidealldizhuicon");
      SendNotification("JzdMenuMediatorupdatedifen", string.Empty);
      SendNotification("JzdMenuMediatorupdatebeishu", string.Empty);
      SendNotification("JzdPokerMediatorshowmingpai", null);
    }

    /// <summary>
    /// Returns true when every entry is "0", which includes an empty array. It returns false at the
    /// first other entry.
    /// </summary>
    bool Func_PingJu(string[] data)
    {
      foreach (string item in data)
      {

        if (!item.Equals("0"))
        {
          return false;

        }
      }
      return true;
    }


    /// <summary>
    /// Ends play by idling and clearing every seat and the local hand, then passes cmd on to show
    /// the last cards.
    /// </summary>
    public override void Func_DelayExcueCommandV(object cmd)
    {
      SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
      SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
      GAJzdSoundHelper.instance.Func_StopDdzBkMusic();
      for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
      {
        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1f, false));
        SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
        SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
        SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(i, false));
      }
      SendNotification("JzdHandPokerMediatorclearmyhandpoker");
      SendNotification("JzdPokerMediatorshowlastcards", cmd);
    }

    /// <summary>
    /// Character 0 is the finishing seat, stored as NfirstOnePosiVar, and character 1 its place
    /// number. Seat 0 has its hand cleared right away. After 1 s, Func_DelayDealShowFirst shows the
    /// place label. For example, "23" is seat 2 in place 3, which uses TextInfo.number[2].
    /// </summary>
    public override void Func_ShowFirst(string msg)
    {
      var str = msg;
      int call = str[0] - '0';
      int site = str[1] - '0';
      ddzproxyVar.NfirstOnePosiVar = call;
      if (call == 0)
      {
        SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
        SendNotification("JzdHandPokerMediatorclearmyhandpoker");
        SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
      }
      if (ddzproxyVar.NpreFirstOnePosiVar != ddzproxyVar.NfirstOnePosiVar)
      {
        Func_SetFengButtonFlag(call);
      }


      CoroutineManager.Instance.Play(1f, Func_DelayDealShowFirst, msg);
    }

    void Func_DelayDealShowFirst(object msg)
    {
      var str = msg.ToString();
      int call = str[0] - '0';
      int site = str[1] - '0';
      SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(call, false));
      SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(call, AnmiName.Idle));

      // A place past the end of the number table shows no label. For example, with 4 entries,
      // place 5 is skipped.
      if ((site - 1) < TextInfo.number.Length)
      {
        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(call, TextInfo.number[site - 1]));
      }
    }

    /// <summary>
    /// Sets the flag true when posi is the last seat, or a middle seat whose later seats all have
    /// no cards. Seat 0, negatives and values past the last seat give false. For example, with five
    /// seats, posi 2 gives true if seats 3 and 4 hold 0 cards, and false if seat 3 holds 5.
    /// </summary>
    public void Func_SetFengButtonFlag(int posi)
    {

      if (posi == ddzproxyVar.SiteCountVar - 1)
      {
        ddzproxyVar.bFengBtnVar = true;
      }
      else if (posi > 0 && posi < ddzproxyVar.SiteCountVar-1)
      {
        for (int a = posi + 1; a < ddzproxyVar.SiteCountVar; a++)
        {
          if (ddzproxyVar.cardNum[a] > 0)
          {
            ddzproxyVar.bFengBtnVar = false;
            break;
          }
          ddzproxyVar.bFengBtnVar = true;
        }
      }
      else
      {
        ddzproxyVar.bFengBtnVar = false;
      }
    }

    /// <summary>
    /// A coroutine overload taking the seat and place as numbers. Seat 0's hand is cleared before
    /// the 1 s wait. The place label is shown one frame after the warning and animation reset.
    /// </summary>
    IEnumerator Func_DelayDealShowFirst(int site, int num)
    {
      if (site == 0)
      {
        SendNotification("JzdHandPokerMediatorclearmyhandpoker");
        SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
      }
      yield return new WaitForSeconds(1f);
      SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(site, false));
      SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(site, AnmiName.Idle));

      yield return 0;
      SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.number[num - 1]));
    }


    /// <summary>
    /// Base disconnect handling runs first, then the friend-card selection is cancelled.
    /// </summary>
    public override void Func_DisConnect()
    {
      base.Func_DisConnect();
      SendNotification("JzdPokerMediatorcancerseltfriendcard");
    }

    public virtual void Func_UpdateReadyState()
    {

    }


    /// <summary>
    /// After the base unload, the two send lists on GAPokerManager are emptied.
    /// </summary>
    public override void Func_BackLoginUnLoad()
    {
      base.Func_BackLoginUnLoad();
      GAPokerManager.instance.lpokerp3sendVar.Clear();
      GAPokerManager.instance.lpokerp4sendVar.Clear();
    }

     /// <summary>
     /// Each BaseFunc_ method calls the GAJzdBarGameBase version directly, so callers can run the
     /// base behaviour even though this class overrides it.
     /// </summary>
     public void BaseFunc_Load() {
          base.Func_Load();
        }
     public void BaseFunc_Init() {
          base.Func_Init();
        }
     public void BaseFunc_InitPlayerInfo() {
          base.Func_InitPlayerInfo();
        }
     public void BaseFunc_DealCards(string    cmd    ) {
          base.Func_DealCards(cmd);
        }
     public void BaseFunc_DealCommandsAtH(string    cmd    ) {
          base.Func_DealCommandsAtH(cmd);
        }
     public void BaseFunc_DealCommandsI(string    cmd    ) {
          base.Func_DealCommandsI(cmd);
        }
     public void BaseFunc_GetCard(string    cmd    ) {
          base.Func_GetCard(cmd);
        }
     public void BaseFunc_DealCommandsH(string    cmd    ) {
          base.Func_DealCommandsH(cmd);
        }
     /// <summary>
     /// Returns the base enumerator without starting it, so the caller has to run it as a
     /// coroutine.
     /// </summary>
     public System.Collections.IEnumerator BaseFunc_PlayLook(int    nPos    ) {
          return base.Func_PlayLook(nPos);
        }
     public void BaseFunc_PlayCard(string    cmd    ) {
          base.Func_PlayCard(cmd);
        }
     public void BaseFunc_Restitution(string    cmd    ) {
          base.Func_Restitution(cmd);
        }
     public void BaseFunc_ShowUserTalk(string[]    operArr    ) {
          base.Func_ShowUserTalk(operArr);
        }
     public void BaseFunc_ShowUserTalkInJiaofenState(string[]    operArr    , bool    isjiaofenover    ) {
          base.Func_ShowUserTalkInJiaofenState(operArr, isjiaofenover);
        }
     public void BaseFunc_CardEvent(string    cmd    ) {
          base.Func_CardEvent(cmd);
        }
     public void BaseFunc_CleatTable() {
          base.Func_CleatTable();
        }
     public void BaseFunc_DaGuoDi(string    cmd    ) {
          base.Func_DaGuoDi(cmd);
        }
     public void BaseFunc_DealCommandsAtY(string    cmd    ) {
          base.Func_DealCommandsAtY(cmd);
        }
     public void BaseFunc_UpdateCards(string    cmd    ) {
          base.Func_UpdateCards(cmd);
        }
     public void BaseFunc_End() {
          base.Func_End();
        }
     public void BaseFunc_Settlement(string    str    ) {
          base.Func_Settlement(str);
        }
     public void BaseFunc_DelayExcueCommandL(object    cmd    ) {
          base.Func_DelayExcueCommandL(cmd);
        }
     public void BaseFunc_DelayExcueCommandV(object    cmd    ) {
          base.Func_DelayExcueCommandV(cmd);
        }
     public void BaseFunc_ShowFirst(string    msg    ) {
          base.Func_ShowFirst(msg);
        }
     public void BaseFunc_DisConnect() {
          base.Func_DisConnect();
        }
     public void BaseFunc_BackLoginUnLoad() {
          base.Func_BackLoginUnLoad();
        }
  }


}
