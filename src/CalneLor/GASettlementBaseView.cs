/*
 * Drives the end-of-round settlement screen of a mahjong table, found under a child named
 * "settlement" of the given root, and reports user choices through the public Action fields.
 * Func_InitView must run once first, since it fetches the proxies, fills the seat and card
 * dictionaries and hooks buttons and animation listeners. Func_ShowUI then picks the draw path,
 * with no winner and no loser, or the win path, which builds fan rows, meld and hand tiles and
 * seat scores and shows the fan panel. From there a chain of animation events and timed
 * CoroutineManager callbacks moves control along: Func_FinishDown, Func_FinishFan,
 * Func_PlayFanFirst, Func_WaitForSecond, Func_PlayFen, Func_MoveFinish, Func_FinishWin,
 * Func_FinishScore and finally Func_FinishCallBack, which clears gProxy.SettlementPlaying and
 * calls next or shows the friend-room controls. _allFan, _isShare and _isRoll carry state between
 * these steps, and gProxy.CurInfo supplies the round data read at every stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using UnityEngine;


namespace CalneLor
{
  /// <summary>
  /// Holds references to the settlement panels and seat widgets and runs the settlement animations;
  /// subclasses can replace most steps through the virtual methods.
  /// </summary>
  public class GASettlementBaseView
  {
    /// <summary>
    /// Callbacks set by the owner; each one is invoked only when it is non-null, so any of them can
    /// be left unset and the matching button or step does nothing further.
    /// </summary>
    public Action<bool> showGiveUp = null;
    public Action goOn = null;
    public Action backHall = null;
    public Action next = null;
    public Action shareFriend = null;
    public Action shareCircle = null;
    public Action save = null;
    public Action exit = null;
    public Action showEnd = null;
    public Action clickReady = null;
    public Action clickGiveUp = null;
    /// <summary>
    /// Panel references filled by Func_InitUI and Func_InitView; _panelfan holds the fan breakdown,
    /// _panelfen the per-seat scores, and most methods assume they are non-null.
    /// </summary>
    protected Transform _panelfan = null;
    protected Transform _panelfen = null;
    protected Transform _panelCard = null;
    protected Transform _panelLiu = null;
    protected Transform _panelNormal = null;
    protected Transform _panelShare = null;
    protected Transform _panelfenBg = null;
    protected Transform _myInfo = null;
    protected PlayerProxy pProxy = null;
    protected GAMahjongGameProxy gProxy = null;
    protected GAGameProxy proxy = null;
    protected GameObject _item = null;
    protected GameObject _itemGang = null;
    protected GameObject _itemZm = null;
    protected GameObject _threeCard = null;
    protected GameObject _fourCard = null;
    protected GameObject _downGroup = null;
    protected GameObject _title = null;
    protected GameObject _btnReady = null;
    protected GameObject _threeCard_bian = null;
    protected Transform _center = null;
    protected Transform _center12 = null;
    protected Transform _center15 = null;
    protected Transform _center18 = null;
    protected Transform _center21 = null;
    /// <summary>
    /// Seat root under Panel_fen for each GAPlayerSite value, found by the child name equal to the
    /// site's integer value.
    /// </summary>
    protected Dictionary<GAPlayerSite, Transform> _tScore = null;
    /// <summary>
    /// Original local position of each seat root, recorded at init so Func_ShowEnd can put the
    /// seats back after the animator has moved them.
    /// </summary>
    protected Dictionary<GAPlayerSite, Vector3> _tPosition = null;
    /// <summary>
    /// Hand-tile sprites of Panel_card keyed by slot name ("1", "2", ... "14"); Func_InitCards
    /// hides three slots per meld and fills the rest.
    /// </summary>
    protected Dictionary<string, UISprite> _cards = null;
    protected Dictionary<string, UISprite> _downs = null;
    /// <summary>
    /// Set once Func_FinishWin has handled its first call in a settlement, so later calls only
    /// activate their object; Func_InitScore resets it to false.
    /// </summary>
    protected bool _isRoll = false;
    /// <summary>
    /// Total fan count of the round, doubled for a self-drawn win; read by the share checks and the
    /// rolling total.
    /// </summary>
    protected int _allFan = 0;
    /// <summary>
    /// True after a share button on the fan panel is pressed; Func_WaitForSecond sees it and stops
    /// the automatic move to the score panel.
    /// </summary>
    protected bool _isShare = false;
    /// <summary>
    /// Current room, refreshed from GameClient at several steps; Func_InitShareNormal reads
    /// room_grade from it, so Func_InitFans must set it first.
    /// </summary>
    protected GameRoom gRoom = null;
    protected GameObject _view = null;
    protected GameObject fgiveup = null;
    protected Texture2D _code = null;
    protected Texture _defaulticon = null;
    protected UILabel _lbGiveUp = null;

    /// <summary>
    /// Only locates and activates the settlement root; no other field is ready until Func_InitView
    /// runs.
    /// </summary>
    public GASettlementBaseView(Transform root)
    {
      this._view = root.Find("settlement").gameObject;
      this._view.SetActive(true);
    }

    /// <summary>
    /// Builds all cached state; Func_InitUI has to run before the panel lookups below because they
    /// read _panelfen, _panelfan and _panelCard.
    /// </summary>
    public virtual void Func_InitView()
    {
      this._tScore = new Dictionary<GAPlayerSite, Transform>();
      this._tPosition = new Dictionary<GAPlayerSite, Vector3>();
      this.pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
      this.gProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy")  as GAMahjongGameProxy;
      this.proxy = GameFacade.Instance.RetrieveProxy("GameProxy")  as GAGameProxy;
      this.Func_InitUI();
      // The draw, normal-share and match-share panels are found here and again in Func_ShowEnd,
      // which re-finds them after Func_InitUI.
      this._panelLiu = this._view.transform.Find("Panel_liu");
      this._panelNormal = this._view.transform.Find("Panel_share_normal");
      this._panelShare = this._view.transform.Find("Panel_share");
      // Clears the gold label of seat "0" so no value from an earlier round shows before scores
      // are filled.
      this._panelfen.Find("0/Label_gold").GetComponent<UILabel>().text = string.Empty;
      // The continue and return buttons start hidden; Func_InitFenButton shows them once the
      // settlement has finished playing.
      GameObject gameObject1 = this._panelfen.Find("btn_goon").gameObject;
      UILabel component1 = gameObject1.transform.Find("Label").GetComponent<UILabel>();
      component1.SetAnchor(gameObject1.transform);
      // The handler runs when the press tween finishes, not on press, and the button's press sound
      // is turned off.
      EffectButtonEvent effectButtonEvent1 = EffectButtonEvent.Get(gameObject1);
      effectButtonEvent1.IsPressTruePlaySound = false;
      effectButtonEvent1.SetTarget(gameObject1, gameObject1);
      effectButtonEvent1.SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_Continue));
      gameObject1.SetActive(false);
      GameObject gameObject2 = this._panelfen.Find("btn_return").gameObject;
      UILabel component2 = gameObject2.transform.Find("Label").GetComponent<UILabel>();
      component2.SetAnchor(gameObject2.transform);
      EffectButtonEvent effectButtonEvent2 = EffectButtonEvent.Get(gameObject2);
      effectButtonEvent2.IsPressTruePlaySound = false;
      effectButtonEvent2.SetTarget(gameObject2, gameObject2);
      effectButtonEvent2.SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackHall));
      gameObject2.gameObject.SetActive(false);
      this._cards = new Dictionary<string, UISprite>();
      // Keys are the child names of Panel_card/card; each entry is the sprite on the slot's first
      // child, whose parent is what gets hidden or shown per slot.
      foreach (Transform transform in this._panelCard.Find("card"))
        this._cards.Add(transform.name, transform.GetChild(0).GetComponent<UISprite>());
      this._downGroup = this._panelCard.Find("down").gameObject;
      this._threeCard = this._panelCard.Find("3card").gameObject;
      this._fourCard = this._panelCard.Find("4card").gameObject;
      // Stretches the inner background sprite of the first child named "background" that has
      // children to fill Panel_fan; the loop stops at that first match.
      foreach (Transform child in this._panelfan)
      {
        if (child.name.Equals("background") && child.childCount != 0)
        {
          child.Find("background").GetComponent<UISprite>().SetAnchor(this._panelfan.gameObject, 0, 0, 0, 0);
          break;
        }
      }
      this._item = this._panelfan.Find("item").gameObject;
      this._itemZm = this._panelfan.Find("item_zimo").gameObject;
      this._center = this._panelfan.Find("center");
      // One seat root per enum value; Find returns null when a seat child is missing and the
      // localPosition read would then throw, so Panel_fen needs a child for every site value.
      foreach (GAPlayerSite key in Enum.GetValues(typeof (GAPlayerSite)))
      {
        Transform transform1 = this._panelfen;
        string str = ((int) key).ToString();
        Transform obj1 = transform1.Find(str);
        this._tScore.Add(key, obj1);
        Vector3 localPosition = obj1.localPosition;
        this._tPosition.Add(key, localPosition);
      }
      // Registers animation listeners after _panelfan, _panelfen and _panelCard exist, since it
      // looks up children of all three.
      this.InitAnimationEvent();
      this._panelfenBg = this._panelfen.transform.Find("background");
      this._panelfenBg.Find("bg").GetComponent<UISprite>().SetAnchor(this._panelfen.gameObject, 0, 0, 0, 0);
      // Share and save buttons of the fan panel all route to Func_NormalShare, which tells them
      // apart by the pressed object's name; the match-share panel buttons route to ClickShare in
      // the same way.
      GameObject go1 = this._panelfan.Find("Container_share/btn_wx").gameObject;
      EffectButtonEvent.SetButtonCallBack(go1, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_NormalShare), false);
      GameObject go2 = this._panelfan.Find("Container_share/btn_pyq").gameObject;
      EffectButtonEvent.SetButtonCallBack(go2, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_NormalShare), false);
      GameObject go3 = this._panelShare.Find("Container_share/btn_wx").gameObject;
      EffectButtonEvent.SetButtonCallBack(go3, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickShare), false);
      GameObject go4 = this._panelShare.Find("Container_share/btn_pyq").gameObject;
      EffectButtonEvent.SetButtonCallBack(go4, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickShare), false);
      GameObject go5 = this._panelShare.Find("Container_share/btn_save").gameObject;
      EffectButtonEvent.SetButtonCallBack(go5, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickShare), false);
      GameObject go6 = this._panelShare.Find("Container_share/btn_savepc").gameObject;
      EffectButtonEvent.SetButtonCallBack(go6, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickShare), false);
      GameObject go7 = this._panelShare.Find("Container_share/btn_exit").gameObject;
      EffectButtonEvent.SetButtonCallBack(go7, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickShare), false);
      GameObject go8 = this._panelfan.Find("Container_save/btn_save").gameObject;
      EffectButtonEvent.SetButtonCallBack(go8, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_NormalShare), false);
      GameObject go9 = this._panelfan.Find("Container_save/btn_savepc").gameObject;
      EffectButtonEvent.SetButtonCallBack(go9, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_NormalShare), false);
      // The personal info block under the score panel stays hidden until Func_InitScore shows it
      // for GameType 0.
      this._myInfo = this._panelfen.Find("Container_normal");
      this._myInfo.gameObject.SetActive(false);
      this._myInfo.Find("icon_huafei").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
      this._panelfen.Find("Label_fengding").gameObject.SetActive(false);
      this._code = Main.instance.Texture2dQrCode(GAAssetsManager.Instance.SvrConfig[100100025U].url);
      // Give-up and ready buttons of the friend container use plain callbacks; the give-up label
      // is cached so Func_UpdateGiveUpLabel can rewrite it every frame.
      this.fgiveup = this._panelfen.Find("Container_friend/btn_giveup").gameObject;
      EffectButtonEvent.SetButtonCallBack(this.fgiveup, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_ClickGiveUp), false);
      GameObject go10 = this._panelfen.Find("Container_friend/btn_ready").gameObject;
      EffectButtonEvent.SetButtonCallBack(go10, false, new ButtonEvent.VoidDelegatePressFinish(this.ClickReady), false);
      this._lbGiveUp = this.fgiveup.transform.Find("Label").GetComponent<UILabel>();
      this._defaulticon = this._view.transform.Find("default_icon").GetComponent<UITexture>().mainTexture;
      // Ends with every seat and the cap label hidden so the score panel starts empty.
      this.Func_InitEnd();
    }

    /// <summary>
    /// Finds the fan, score and tile panels; Func_InitFen is a separate virtual step so subclasses
    /// can change how the score panel is found.
    /// </summary>
    protected virtual void Func_InitUI()
    {
      this._panelfan = this._view.transform.Find("Panel_fan");
      this.Func_InitFen();
      // AnimatePhysics makes the score panel's animator advance in the physics loop instead of
      // each rendered frame.
      this._panelfen.GetComponent<Animator>().updateMode = AnimatorUpdateMode.AnimatePhysics;
      this._panelCard = this._view.transform.Find("Panel_card");
    }

    protected virtual void Func_InitFen()
    {
      this._panelfen = this._view.transform.Find("Panel_fen");
    }

    /// <summary>
    /// Links animation-end events to handlers: most parts call Func_Finish to activate the next
    /// object, bg_top shows the winner and loser labels, bg_down starts the rolling total and
    /// zimo_2/zimo_2 ends in Func_FinishFan.
    /// </summary>
    protected virtual void InitAnimationEvent()
    {
      AnimationEventListener.Get(this._panelfan.Find("title").gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_Finish);
      AnimationEventListener.Get(this._panelfan.Find("bg_top").gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_FinishTop);
      Transform transform = this._panelfan.Find("guoguang");
      // guoguang is optional; the listener is only added when that child exists.
      if (transform != null)
        AnimationEventListener.Get(transform.gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_Finish);
      AnimationEventListener.Get(this._panelCard.Find("card").gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_Finish);
      AnimationEventListener.Get(this._panelfan.Find("bg_cebter").gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_Finish);
      AnimationEventListener.Get(this._panelfan.Find("bg_down").gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_FinishDown);
      AnimationEventListener.Get(this._panelfan.Find("zimo_2/zimo_2").gameObject).finish += new AnimationEventListener.VoidDelegate(this.Func_FinishFan);
      // Removing before adding keeps exactly one Func_MoveFinish subscription on the score panel
      // even when this runs more than once.
      AnimationEventListener.Get(this._panelfen.gameObject).finish -= new AnimationEventListener.VoidDelegate(this.Func_MoveFinish);
      AnimationEventListener.Get(this._panelfen.gameObject).finish += new AnimationEventListener.VoidDelegate(this.Func_MoveFinish);
    }

    /// <summary>
    /// Shows or hides the score panel's background group.
    /// </summary>
    public void Func_ToggleFenBg(bool state)
    {
      this._panelfenBg.gameObject.SetActive(state);
    }

    /// <summary>
    /// Entry point for a finished round: hides every panel, then chooses the end view, the draw
    /// path or the win path from gProxy.CurInfo.
    /// </summary>
    public virtual void Func_ShowUI()
    {
      this.Func_SetGiveUpButtonState(false);
      this._panelfan.gameObject.SetActive(false);
      this._panelfen.gameObject.SetActive(false);
      this._panelNormal.gameObject.SetActive(false);
      this._panelShare.gameObject.SetActive(false);
      this._panelLiu.gameObject.SetActive(false);
      this._panelCard.gameObject.SetActive(false);
      this._view.SetActive(true);
      // Without initialised round data there is nothing to animate, so the static end view is
      // shown directly.
      if (!this.gProxy.CurInfo.IsInit)
      {
        this.Func_ShowEnd();
      }
      else
      {
        // Both sites at -1 means nobody won and nobody discarded into a win, so only scores are
        // prepared and the fan and tile panels stay hidden.
        if (this.gProxy.CurInfo.WinSite == -1 && this.gProxy.CurInfo.LoseSite == -1)
        {
          // 流局~
          this.Func_ToggleFenBg(false);
          this.Func_InitScore();
          this._panelfan.gameObject.SetActive(false);
          this._panelCard.gameObject.SetActive(false);
          // Func_WaitForEffect clears the playing flag and hands control to next, or to the friend
          // draw hook in room type 5.
          this.Func_WaitForEffect();
        }
        else
        {
          // 胡牌者
          UILabel component1 = this._panelfan.Find("Label_win").GetComponent<UILabel>();
          // Sites are integers cast to GAPlayerSite to index gProxy.Players; the dictionary must
          // contain the site or the lookup throws.
          if (this.gProxy.CurInfo.WinSite != -1)
          {
            GAPlayerSite winSite = (GAPlayerSite) this.gProxy.CurInfo.WinSite;
            string username = this.gProxy.Players[winSite].username;
            component1.text = "胡牌者：" + username;
          }
          // 放炮者
          UILabel component2 = this._panelfan.Find("Label_lose").GetComponent<UILabel>();
          if (this.gProxy.CurInfo.LoseSite != -1)
          {
            GAPlayerSite loseSite = (GAPlayerSite) this.gProxy.CurInfo.LoseSite;
            string username = this.gProxy.Players[loseSite].username;
            component2.text = "放炮者：" + username;
          }
          else
          {
            component2.text = string.Empty;
            GAPlayerSite winSite = (GAPlayerSite) this.gProxy.CurInfo.WinSite;
            string username = this.gProxy.Players[winSite].username;
            component1.text = "自摸者：" + username;
          }
          // Order matters: Func_InitFans sets _allFan and gRoom before the tiles and scores are
          // laid out, and the fan panel is shown last so its animations start on fully built
          // content.
          this.Func_InitFans();
          this.Func_InitCards();
          MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementTitleCardShape);
          this.Func_InitScore();
          this._panelfan.gameObject.SetActive(true);
          this._panelfen.gameObject.SetActive(false);
          this._panelfen.Find("Container_friend").gameObject.SetActive(false);
        }
      }
    }

    /// <summary>
    /// Static final view of the scores, used when the animated settlement is skipped or over; does
    /// nothing while gProxy.SettlementPlaying is true or after the view is gone.
    /// </summary>
    public void Func_ShowEnd()
    {
      if (this._view == null)
        return;
      if (!this.gProxy.SettlementPlaying)
      {
        if (this.showEnd != null)
          this.showEnd();
        // Panels are looked up again before use, so this also works when Func_InitView's
        // references need refreshing.
        this.Func_InitUI();
        this._panelLiu = this._view.transform.Find("Panel_liu");
        this._panelNormal = this._view.transform.Find("Panel_share_normal");
        this._panelShare = this._view.transform.Find("Panel_share");
        this._panelfan.gameObject.SetActive(false);
        this._view.SetActive(true);
        // With a winner the final scores are written at once, and the win, lose and self-drawn
        // stamps are shown without their animators.
        if (this.gProxy.CurInfo.IsInit && this.gProxy.CurInfo.WinSite != -1)
        {
          this.Func_ToggleFenBg(true);
          this.Func_InitScore();
          foreach (GAPlayerSite key in this.gProxy.Players.Keys)
          {
            UILabel component = this._tScore[key].Find("Label_+-").GetComponent<UILabel>();
            // Writes the raw score string, so it appears as sent, without the "+" prefix that the
            // rolling animation adds.
            component.text = this.gProxy.Scores[(int) key];
            component.transform.localPosition = new Vector3(54f, 45f, 0.0f);
          }
          foreach (GAPlayerSite key1 in Enum.GetValues(typeof (GAPlayerSite)))
          {
            Transform transform1 = this._tScore[key1].Find("win");
            Transform transform2 = this._tScore[key1].Find("lose");
            Transform transform3 = this._tScore[key1].Find("zimo");
            transform1.gameObject.SetActive(false);
            // Disabling each stamp's animator leaves it in its static state instead of replaying
            // its entry animation.
            transform1.GetComponent<Animator>().enabled = false;
            transform2.gameObject.SetActive(false);
            transform2.GetComponent<Animator>().enabled = false;
            transform3.gameObject.SetActive(false);
            transform3.GetComponent<Animator>().enabled = false;
            // A winning site gets the self-drawn stamp when LoseSite is -1, otherwise the win
            // stamp; the losing site gets the lose stamp.
            if ((int) key1 == this.gProxy.CurInfo.WinSite)
            {
              if (this.gProxy.CurInfo.LoseSite == -1)
                transform3.gameObject.SetActive(true);
              else
                transform1.gameObject.SetActive(true);
            }
            if ((int) key1 == this.gProxy.CurInfo.LoseSite)
              transform2.gameObject.SetActive(true);
          }
        }
        else
          this.Func_InitEnd();
        // The score panel's animator is stopped before restoring seat positions so it cannot move
        // them again.
        Animator component1 = this._panelfen.GetComponent<Animator>();
        if (component1 != null)
          component1.enabled = false;
        foreach (GAPlayerSite key in Enum.GetValues(typeof (GAPlayerSite)))
          this._tScore[key].localPosition = this._tPosition[key];
        this._panelfen.gameObject.SetActive(true);
        this._panelCard.gameObject.SetActive(false);
        this._panelLiu.gameObject.SetActive(false);
        this._panelNormal.gameObject.SetActive(false);
        this._panelShare.gameObject.SetActive(false);
        // Every effect child is hidden, including the winner's highlight that Func_InitScore may
        // have turned on.
        Transform transform = this._panelfen.Find("Panel_effect");
        if (transform != null)
        {
          foreach (Transform child in transform)
            child.gameObject.SetActive(false);
        }
        // Shows continue and return, unless the settlement is still playing.
        this.Func_InitFenButton(true);
      }
    }

    /// <summary>
    /// Hides the four seat roots by their child names, the cap label, the effect panel and the
    /// background.
    /// </summary>
    private void Func_InitEnd()
    {
      this._panelfen.Find("0").gameObject.SetActive(false);
      this._panelfen.Find("1").gameObject.SetActive(false);
      this._panelfen.Find("2").gameObject.SetActive(false);
      this._panelfen.Find("3").gameObject.SetActive(false);
      this._panelfen.Find("Label_fengding").gameObject.SetActive(false);
      Transform transform = this._panelfen.Find("Panel_effect");
      if (transform != null)
        transform.gameObject.SetActive(false);
      this.Func_ToggleFenBg(false);
    }

    /// <summary>
    /// Lays out the winner's tiles from CurInfo.Cards: groups are split on '_', every group but the
    /// last is a meld whose first comma field is its type and the rest tile sprite names, and the
    /// last group is the hand.
    /// </summary>
    protected virtual void Func_InitCards()
    {
      // Layout constants: first meld at x 62, y 126; a three-tile meld is 130 wide, a four-tile
      // one 102 plus 15 padding on each side, with a 5 gap between melds. num7 holds the right
      // edge reached so far and is 0 until the first meld is placed.
      int num1 = 62;
      int num2 = 126;
      int num3 = 130;
      int num4 = 102;
      int num5 = 5;
      int num6 = 15;
      int num7 = 0;
      int num8 = 0;
      Vector3 localScale = this._threeCard.transform.localScale;
      float x = localScale.x;
      if (this.gProxy.CurInfo.WinSite != -1)
      {
        string[] strArray1 = this.gProxy.CurInfo.Cards.Split('_');
        int num9 = 0;
        // Object.Destroy only removes objects after the current frame, so childCount and the
        // indexes stay stable while this loop runs.
        for (int index = 0; index < this._downGroup.transform.childCount; ++index)
          UnityEngine.Object.Destroy(this._downGroup.transform.GetChild(index).gameObject);
        // Every hand slot is shown again before melds hide some, so a previous round's hidden
        // slots come back.
        foreach (UISprite uiSprite in this._cards.Values)
          uiSprite.transform.parent.gameObject.SetActive(true);
        for (int index1 = 0; index1 < strArray1.Length; ++index1)
        {
          string[] strArray2 = strArray1[index1].Split(',');
          string[] strArray3 = null;
          string cardType = string.Empty;
          // The last group is the hand and has no type field, so it is taken whole; a meld drops
          // its first field into cardType.
          if (index1 == strArray1.Length - 1)
          {
            strArray3 = strArray2;
          }
          else
          {
            strArray3 = new string[strArray2.Length - 1];
            int index2 = 0;
            for (int index3 = 1; index3 < strArray2.Length; ++index3)
            {
              strArray3[index2] = strArray2[index3];
              ++index2;
            }
            cardType = strArray2[0];
          }
          if (index1 != strArray1.Length - 1)
          {
            // Each meld hides three hand slots starting after the ones already used, regardless of
            // whether the meld has three or four tiles. Example: the first meld hides slots 1 to 3
            // and the second hides 4 to 6.
            for (int key = num9 + 1; key < num9 + 4; ++key)
              this._cards[Convert.ToString(key)].transform.parent.gameObject.SetActive(false);
            num9 += 3;
            num8 = num3;
            GameObject target = this._threeCard;
            if (strArray3.Length == 4)
            {
              target = this._fourCard;
              num8 = num4;
            }
            GameObject gameObject = this.Func_CreateCard(target, strArray3, this._downGroup.transform, cardType);
            gameObject.transform.localScale = target.transform.localScale;
            // Worked layout: a three-tile meld first sits at x 62 and moves num7 to 192; a
            // four-tile meld next sits at 192+5+15 = 212 and moves num7 to 192+5+102+30 = 329; a
            // later three-tile meld would sit at 334.
            if (num7 == 0)
            {
              gameObject.transform.localPosition = new Vector3((float) num1, (float) num2, 0.0f);
              if (strArray3.Length == 4)
                num7 = num1 + num8 + num6;
              else
                num7 = num1 + num8;
            }
            else if (strArray3.Length == 4)
            {
              gameObject.transform.localPosition = new Vector3((float) (num7 + num5 + num6), (float) num2, 0.0f);
              num7 = num7 + num5 + num8 + num6 * 2;
            }
            else
            {
              gameObject.transform.localPosition = new Vector3((float) (num7 + num5), (float) num2, 0.0f);
              num7 = num7 + num5 + num8;
            }
          }
          else
          {
            // List.Remove drops only the first tile equal to CurCard, so the winning tile is taken
            // out of the hand once and shown on its own in slot "14". Example: after one meld the
            // remaining hand fills slots 4, 5, and so on.
            List<string> stringList = new List<string>(strArray3);
            stringList.Remove(this.gProxy.CurInfo.CurCard);
            for (int index2 = 1; index2 <= stringList.Count; ++index2)
            {
              UISprite uiSprite = this._cards[Convert.ToString(num9 + index2)];
              uiSprite.spriteName = stringList[index2 - 1];
            }
          }
        }
        this._cards["14"].spriteName = this.gProxy.CurInfo.CurCard;
        // Both the tile panel and slot "14" end hidden; they are shown later by the card panel's
        // animation chain.
        this._panelCard.gameObject.SetActive(false);
        this._cards["14"].transform.parent.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Clones a meld prefab whose children are named "1".."n", each with a Sprite, and fills them
    /// in order from spriteNames, which must hold at least as many entries as the prefab has
    /// children.
    /// </summary>
    protected virtual GameObject Func_CreateCard(GameObject target, string[] spriteNames, Transform parent, string cardType)
    {
      GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(target);
      gameObject.transform.parent = parent;
      gameObject.SetActive(true);
      int childCount = gameObject.transform.childCount;
      for (int index = 0; index < childCount; ++index)
      {
        Transform transform = gameObject.transform.Find(index + 1 + "/Sprite");
        UISprite component = transform.GetComponent<UISprite>();
        // For a meld of type "3", every tile except the last shows its back: the face sprite is
        // disabled and the slot's own sprite is set to the back image.
        if (cardType == "3" && index != childCount - 1)
        {
          component.enabled = false;
          component.transform.parent.GetComponent<UISprite>().spriteName = "背面";
        }
        else
          component.spriteName = spriteNames[index];
      }
      return gameObject;
    }

    /// <summary>
    /// Same clone-and-fill as above without the face-down handling.
    /// </summary>
    protected GameObject Func_CreateCard(GameObject target, string[] spriteNames, Transform parent)
    {
      GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(target);
      gameObject.transform.parent = parent;
      gameObject.SetActive(true);
      for (int index = 0; index < gameObject.transform.childCount; ++index)
      {
        UISprite component = gameObject.transform.Find(index + 1 + "/Sprite").GetComponent<UISprite>();
        component.spriteName = spriteNames[index];
      }
      return gameObject;
    }

    /// <summary>
    /// Builds one row per entry of gProxy.Fans under _center, sums the counts into _allFan, plays a
    /// delayed sound and decides whether a share panel needs preparing.
    /// </summary>
    protected virtual void Func_InitFans()
    {
      this.Func_ResetFan();
      Vector3 localPosition1 = this._panelfan.Find("space").localPosition;
      GameObject gameObject1 = null;
      int num1 = 0;
      this._allFan = 0;
      int num2 = 0;
      AnimationEventListener animationEventListener1 = null;
      // Removing before adding keeps one Func_FinishArrow subscription; Func_FinishArrow also
      // removes itself once it has fired.
      AnimationEventListener.Get(this._panelfan.Find("arrow").gameObject).callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishArrow);
      AnimationEventListener.Get(this._panelfan.Find("arrow").gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_FinishArrow);
      foreach (string key in this.gProxy.Fans.Keys)
      {
        // Rows fill columns of four: num3 is the row and num4 the column. Example: the sixth fan
        // (num2 = 5) lands in row 1, column 1, at x = space.x and y = -space.y.
        int num3 = num2 % 4;
        int num4 = (int) Math.Truncate((double) num2 / 4.0);
        ++num2;
        GameObject child = NGUITools.AddChild(this._center.gameObject, this._item);
        child.name = key;
        AnimationEventListener animationEventListener2 = child.transform.Find("fan_effect").GetComponent<AnimationEventListener>();
        AnimationEventListener.Get(animationEventListener2.gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_Finish);
        animationEventListener2.gameObject.SetActive(true);
        // The first row is stored in bg_cebter's list together with _center; each later row goes
        // into the previous row's fan_effect list, linking the rows in order. Func_Finish, the
        // registered callBack, activates whatever object it is handed.
        if (animationEventListener1 == null)
        {
          animationEventListener1 = animationEventListener2;
          AnimationEventListener component = this._panelfan.Find("bg_cebter").GetComponent<AnimationEventListener>();
          component.list.Clear();
          component.list.Add(child);
          component.list.Add(this._center.gameObject);
        }
        else
        {
          animationEventListener1.list.Clear();
          animationEventListener1.list.Add(child);
          animationEventListener1 = animationEventListener2;
        }
        UILabel component1 = child.transform.Find("item/Label_name").GetComponent<UILabel>();
        component1.text = key;
        UILabel component2 = child.transform.Find("item/Label_fan").GetComponent<UILabel>();
        component2.text = this.gProxy.Fans[key] + "番";
        // Fan values are strings and must parse as integers, or Convert.ToInt32 throws.
        int num5 = Convert.ToInt32(this.gProxy.Fans[key]);
        num1 += num5;
        gameObject1 = child;
        // Rows start hidden and are turned on through the animation chain.
        child.SetActive(false);
        child.transform.localPosition = new Vector3(localPosition1.x * (float) num4, (float) num3 * localPosition1.y * -1f, 0.0f);
      }
      // The total label's scale tween is rewound and enabled here; Func_FinishDown later plays it
      // and rolls the number.
      UILabel component3 = this._panelfan.Find("Label_totle").GetComponent<UILabel>();
      TweenScale component4 = component3.GetComponent<TweenScale>();
      component4.ResetToBeginning();
      component4.enabled = true;
      // A self-drawn win doubles the total. Example: fans of 2 and 3 give 5, or 10 when LoseSite
      // is -1.
      if (this.gProxy.CurInfo.LoseSite == -1)
        num1 *= 2;
      this._allFan = num1;
      Main.instance.StartCoroutine(this.Func_PlayFamsSound(0.3f));
      this.gRoom = GameClient.GetCurGameRoom();
      // Sharing is skipped with no room or in room type 5.
      if (this.gRoom == null || this.gRoom.room_Type == 5)
        return;
      if (!this.gRoom.IsMatchRoom())
      {
        // Outside match rooms, the normal share panel is prepared only when the total reaches
        // MahjongShareLimit and the winner is site 0.
        if (this._allFan < this.gProxy.MahjongShareLimit || this.gProxy.CurInfo.WinSite != 0)
          return;
        this.Func_InitShareNormal();
      }
      else
      {
        // In match rooms, room type 4 is skipped, and the match share panel is prepared only when
        // the match has ended with first place in last_paiming[0].
        if (this.gRoom.room_Type == 4)
          return;
        MatchInfo curMatchInfo = GameClient.GetCurMatchInfo();
        if (!curMatchInfo.IsEnd || curMatchInfo.last_paiming[0] != 1)
          return;
        this.Func_InitShareMatch();
      }
    }

    /// <summary>
    /// Runs on Main's coroutine runner so the sound plays after the given delay without blocking.
    /// </summary>
    protected IEnumerator Func_PlayFamsSound(float delayTime)
    {
      yield return new WaitForSeconds(delayTime);
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.FanXing);
    }

    /// <summary>
    /// Fills each seat with name, previous money, score label, banker and gang text, bankruptcy
    /// badge and avatar, and marks the winner's background; seats with no player are hidden.
    /// </summary>
    public virtual void Func_InitScore()
    {
      // Only GameType 0 shows the cap label and the personal info block.
      bool flag1 = this.proxy.GameType == 0;
      this.Func_ToggleFenBg(true);
      UIFont bitmapFont1 = this._panelfen.Find("Label_win").GetComponent<UILabel>().bitmapFont;
      UIFont bitmapFont2 = this._panelfen.Find("Label_lose").GetComponent<UILabel>().bitmapFont;
      UILabel component = this._panelfen.Find("Label_fengding").GetComponent<UILabel>();
      this._isRoll = false;
      int num = 0;
      // The cap comes from score_para[12] when the array has more than 12 entries; 0 or less means
      // no cap text.
      if (GameClient.score_para != null && GameClient.score_para.Length > 12)
        num = GameClient.score_para[12];
      GABankerProxy gaBankerProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
      if (this.gProxy.CurInfo.WinSite != -1)
      {
        component.gameObject.SetActive(flag1);
        if (num > 0)
          component.text = "[888890]本房封顶:" + num + "[-]";
        else
          component.text = string.Empty;
        Transform transform = this._panelfen.Find("Panel_effect");
        if (transform != null)
        {
          transform.gameObject.SetActive(false);
          // Panel_effect children are named by site; only the winner's child is shown, and only
          // when the winner's score is positive.
          int num1 = Convert.ToInt32(this.gProxy.Scores[this.gProxy.CurInfo.WinSite]);
          foreach (Transform child in transform)
          {
            string str = child.name;
            int winSite = this.gProxy.CurInfo.WinSite;
            if (str.Equals(winSite.ToString()) && num1 > 0)
            {
              child.gameObject.SetActive(true);
              GameRoom curGameRoom = GameClient.GetCurGameRoom();
              // For a two-seat room the winner highlight hides its R_D and L_D parts.
              if (curGameRoom != null && curGameRoom.site_count == 2)
              {
                child.Find("R_D").gameObject.SetActive(false);
                child.Find("L_D").gameObject.SetActive(false);
              }
            }
            else
              child.gameObject.SetActive(false);
          }
        }
      }
      foreach (GAPlayerSite key in Enum.GetValues(typeof (GAPlayerSite)))
      {
        this._tScore[key].gameObject.SetActive(true);
        Transform transform1 = this._tScore[key].Find("win");
        Transform transform2 = this._tScore[key].Find("lose");
        Transform transform3 = this._tScore[key].Find("zimo");
        GameObject gameObject1 = this._tScore[key].Find("bankruptcy").gameObject;
        GameObject gameObject2 = this._tScore[key].Find("unbankruptcy").gameObject;
        gameObject1.SetActive(false);
        gameObject2.SetActive(false);
        // All stamps and badges are reset first so nothing from a previous round stays visible.
        transform1.gameObject.SetActive(false);
        transform2.gameObject.SetActive(false);
        transform3.gameObject.SetActive(false);
        this._tScore[key].Find("bgWin").gameObject.SetActive((int) key == this.gProxy.CurInfo.WinSite);
        this._tScore[key].Find("bgNor").gameObject.SetActive((int) key != this.gProxy.CurInfo.WinSite);
        if (this.gProxy.Players.ContainsKey(key) && this.gProxy.CurInfo.WinSite != -1)
        {
          int num1 = Convert.ToInt32(this.gProxy.Scores[(int) key]);
          UILabel component1 = this._tScore[key].Find("Label_name").GetComponent<UILabel>();
          component1.text = this.gProxy.Players[key].username;
          UILabel component2 = this._tScore[key].Find("Label_lv").GetComponent<UILabel>();
          component2.text = string.Empty;
          UILabel component3 = this._tScore[key].Find("Label_gold").GetComponent<UILabel>();
          component3.gameObject.SetActive(false);
          // Shows money before this round: current money minus the round score. Example: money
          // 1200 after a score of -200 shows 1400.
          component3.text = (this.gProxy.Players[key].getCurMoney() - num1).ToString();
          // The score label starts at "0" so Func_FinishScore can roll it up to the final value.
          UILabel component4 = this._tScore[key].Find("Label_+-").GetComponent<UILabel>();
          component4.text = "0";
          component4.gameObject.SetActive(true);
          component4.transform.localPosition = new Vector3(54f, 45f, 0.0f);
          UILabel component5 = this._tScore[key].Find("Label_down").GetComponent<UILabel>();
          int num2 = Convert.ToInt32(this.gProxy.Scores[(int) key]);
          // A score string containing "-" uses the losing font; any other parsed value is zero or
          // more and uses the winning font.
          if (this.gProxy.Scores[(int) key].Contains("-"))
            component4.bitmapFont = bitmapFont2;
          else if (num2 >= 0)
            component4.bitmapFont = bitmapFont1;
          else
            component4.bitmapFont = bitmapFont2;
          string str = string.Empty;
          // Game type 4 shows no banker text and hides both friend labels; other types get the
          // banker text from the banker proxy.
          if (this.proxy.GameType != 4)
          {
            str = gaBankerProxy.Func_GetString(key, key == this.gProxy.BankerPositiion);
          }
          else
          {
            UILabel component6 = this._tScore[key].Find("Label_friend_green").GetComponent<UILabel>();
            component6.gameObject.SetActive(false);
            UILabel component7 = this._tScore[key].Find("Label_friend_red").GetComponent<UILabel>();
            component7.gameObject.SetActive(false);
          }
          if (this.gProxy.CurInfo.WinSite != -1)
          {
            string str1 = "\n";
            // The line break goes between the banker text and the gang text only when the banker
            // text is non-empty and the seat has at least one open or concealed gang.
            if (str.Equals(string.Empty) || this.gProxy.MingGang[(int) key] == 0 && this.gProxy.AnGang[(int) key] == 0)
              str1 = string.Empty;
            string str2 = string.Empty;
            int site = (int) key;
            if (this.gProxy.MingGang.Count > site)
            {
              string str3;
              if (this.gProxy.MingGang[site] == 0)
              {
                str3 = string.Empty;
              }
              else
              {
                string str4 = this.gProxy.MingGang[site].ToString();
                str3 = "明杠[9f8345] X " + str4 + "[-]";
              }
              str2 = str3;
            }
            string str5 = string.Empty;
            if (this.gProxy.AnGang.Count > site)
            {
              string str3;
              if (this.gProxy.AnGang[site] == 0)
              {
                str3 = string.Empty;
              }
              else
              {
                // Four spaces separate the two gang counts when both are present.
                string empty2 = str2 != string.Empty ? "    " : string.Empty;
                string str4 = this.gProxy.AnGang[site].ToString();
                str3 = empty2 + "暗杠[9f8345] X " + str4 + "[-]";
              }
              str5 = str3;
            }
            component5.text = "[888890]" + str + str1 + str2 + str5 + "[-]";
          }
          else
            component5.text = "[888890]" + str + "[-]";
          // The bankruptcy list is indexed by site: 1 shows the bankruptcy badge, 2 the other
          // badge and 0 neither.
          if (this.gProxy.CurInfo.BankruptcyInfo != null && this.gProxy.CurInfo.BankruptcyInfo.Count > 0)
          {
            switch (this.gProxy.CurInfo.BankruptcyInfo[(int) key])
            {
              case 0:
                break;
              case 1:
                gameObject1.SetActive(true);
                break;
              case 2:
                gameObject2.SetActive(true);
                break;
            }
          }
          string headImg = this.gProxy.Players[key].head_img.ToString();
          // A head image of "0" means no chosen avatar, so a default is picked by sex; either id
          // is left-padded with zeros to nine characters. Example: "123" becomes "000000123".
          if (headImg.Equals("0"))
          {
            string sGameHeadName = this.Func_SetHeadIcon(this.gProxy.Players[key].userSex == 1 ? 1 : 0);
            string id = sGameHeadName.PadLeft(9, '0');
            Texture2D texture2D = GAHeadPortraitView.Func_FindHeadIconToID(id);
            this._tScore[key].Find("icon").GetComponent<UITexture>().mainTexture = texture2D;
          }
          else
          {
            string id = headImg.PadLeft(9, '0');
            this._tScore[key].Find("icon").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(id);
          }
          // Game type 5 swaps the built-in icon for iconfriend, starting from the default texture
          // and loading wx_userimg only when it is non-empty and not "-".
          if (this.proxy.GameType == 5)
          {
            this._tScore[key].Find("icon").gameObject.SetActive(false);
            UITexture component8 = this._tScore[key].Find("iconfriend").GetComponent<UITexture>();
            component8.mainTexture = this._defaulticon;
            string wxUserimg = this.gProxy.Players[key].wx_userimg;
            if (!string.IsNullOrEmpty(wxUserimg) && !wxUserimg.Equals("-"))
              GALoadWebTexture.InstanceVar.Func_LoadTexture2D(component8.gameObject, wxUserimg, -1, (System.Action<int>) null);
          }
        }
        else
          this._tScore[key].gameObject.SetActive(false);
      }
      this._myInfo.gameObject.SetActive(false);
      // The personal block shows money before the round, computed from Scores[0] and MySite's
      // current money.
      if (this.proxy.GameType != 0)
        return;
      this._myInfo.gameObject.SetActive(true);
      UILabel component9 = this._myInfo.Find("Label_gold").GetComponent<UILabel>();
      int num3 = Convert.ToInt32(this.gProxy.Scores[0]);
      int num4 = this.gProxy.Players[GAPlayerSite.MySite].getCurMoney() - num3;
      component9.text = num4.ToString();
      UILabel component10 = this._myInfo.Find("Label_huafei").GetComponent<UILabel>();
      component10.text = this.gProxy.settlementFontCarb.ToString();
    }

    /// <summary>
    /// Used on the draw path: clears leftover fan rows, marks the settlement as finished and hands
    /// control on.
    /// </summary>
    protected virtual void Func_WaitForEffect()
    {
      this._panelLiu.gameObject.SetActive(false);
      int childCount = this._center.childCount;
      // DestroyImmediate removes the child at once, so index 0 always holds the next remaining
      // child.
      for (int index = 0; index < childCount; ++index)
        UnityEngine.Object.DestroyImmediate(this._center.GetChild(0).gameObject);
      this.gProxy.SettlementPlaying = false;
      this.gRoom = GameClient.GetCurGameRoom();
      if (this.gRoom != null && this.gRoom.room_Type == 5)
        this.Func_ShowFriendLiuJu();
      else if (this.next != null)
        this.next();
    }

    protected void Func_Continue(GameObject go)
    {
      if (this.goOn == null)
        return;
      this.goOn();
    }

    protected void Func_BackHall(GameObject go)
    {
      if (this.backHall == null)
        return;
      this.backHall();
    }

    /// <summary>
    /// Shows or hides continue and return; a request to show is turned into a hide while the
    /// settlement is still playing.
    /// </summary>
    public void Func_InitFenButton(bool flag)
    {
      if (this._view == null)
        return;
      if (flag && this.gProxy.SettlementPlaying)
        flag = false;
      this.Func_InitFen();
      // Game type 2 leaves both buttons untouched.
      if (this.proxy.GameType != 2)
      {
        if (flag)
          this._panelfen.gameObject.SetActive(true);
        this._panelfen.Find("btn_goon").gameObject.SetActive(flag);
        this._panelfen.Find("btn_return").gameObject.SetActive(flag);
      }
      if (!flag)
        return;
      // Once the buttons are shown, the game menu is asked to hide and the personal block is
      // hidden.
      GameFacade.Instance.SendNotification("GameMenuMediatorhide next exit");
      this._myInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// True only when the settlement root and the score panel are both active themselves,
    /// regardless of their parents.
    /// </summary>
    public bool IsFenActive
    {
      get
      {
        bool flag = false;
        if (this._view.activeSelf && this._panelfen.gameObject.activeSelf)
          flag = true;
        return flag;
      }
    }

    /// <summary>
    /// Generic animation-end handler: activates the object it receives, and when that object is a
    /// fan row (named by its fan key) plays the fan sound and a voice for the part of the name
    /// before the first 'x', spaces removed.
    /// </summary>
    protected virtual void Func_Finish(GameObject go)
    {
      string name = go.name;
      if (this.gProxy.Fans.ContainsKey(name))
      {
        string[] strArray = name.Split('x');
        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.FanXing);
        MahjongSoundPlay.Instance.PlayBaoFanSound(strArray[0].Replace(" ", string.Empty));
      }
      go.SetActive(true);
    }

    /// <summary>
    /// Activates the object and the winner and loser labels when the top banner finishes.
    /// </summary>
    protected void Func_FinishTop(GameObject go)
    {
      go.SetActive(true);
      this._panelfan.Find("Label_win").gameObject.SetActive(true);
      this._panelfan.Find("Label_lose").gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts the rolling total with _allFan as both cur and offset, then plays the scale tween
    /// whose end triggers the next step.
    /// </summary>
    protected virtual void Func_FinishDown(GameObject go)
    {
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.HeJi);
      TweenScale component = this._panelfan.Find("Label_totle").GetComponent<TweenScale>();
      RollNumber rollNumber = component.GetComponent<RollNumber>();
      rollNumber.cur = this._allFan;
      rollNumber.offset = this._allFan;
      rollNumber.Init();
      rollNumber.Play();
      // The tween's finish list is cleared first so callbacks from earlier rounds do not pile up;
      // exactly one is added.
      component.onFinished.Clear();
      // A self-drawn win goes through Zimo, which shows zimo_2; its finish listener was bound to
      // Func_FinishFan at init. Other wins go to Func_FinishFan directly.
      if (this.gProxy.CurInfo.WinSite != -1 && this.gProxy.CurInfo.LoseSite == -1)
        component.AddOnFinished(new EventDelegate.Callback(this.Zimo));
      else
        component.AddOnFinished(new EventDelegate.Callback(this.Func_FinishFan));
      component.Play();
      go.SetActive(true);
    }

    private void Zimo()
    {
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Seal);
      this._panelfan.Find("zimo_2").gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits half a second before the share decision.
    /// </summary>
    protected virtual void Func_FinishFan()
    {
      CoroutineManager.Instance.Play(0.5f, new System.Action(this.Func_PlayFanFirst));
    }

    /// <summary>
    /// Decides whether the fan panel shows share or save buttons, then schedules the move to the
    /// score panel 3.5 seconds later; stops early if the view is gone or the round data is not
    /// initialised.
    /// </summary>
    protected virtual void Func_PlayFanFirst()
    {
      if (this._view == null || !this.gProxy.CurInfo.IsInit)
        return;
      this.gRoom = GameClient.GetCurGameRoom();
      if (this.gRoom != null && this.gRoom.room_Type != 5)
      {
        // With WeChat installed and supported, a qualifying win by site 0 shows the share
        // container, unless GetLpRenWu returns something, in which case only the title stays.
        if (!this.gRoom.IsMatchRoom() && Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
        {
          if (this._allFan >= this.gProxy.MahjongShareLimit && this.gProxy.CurInfo.WinSite == 0)
          {
            if (GameClient.GetLpRenWu() == null)
            {
              this._panelfan.Find("title").gameObject.SetActive(false);
              this._panelfan.Find("Container_share").gameObject.SetActive(true);
              this._panelfan.Find("Container_share/progress").gameObject.SetActive(true);
            }
            else
              this._panelfan.Find("title").gameObject.SetActive(true);
          }
          else
          {
            this._panelfan.Find("Container_share").gameObject.SetActive(false);
            this._panelfan.Find("Container_share/progress").gameObject.SetActive(false);
          }
        }
        else if (!this.gRoom.IsMatchRoom() && this._allFan >= this.gProxy.MahjongShareLimit && this.gProxy.CurInfo.WinSite == 0)
        {
          if (GameClient.GetLpRenWu() == null)
          {
            this._panelfan.Find("title").gameObject.SetActive(false);
            this._panelfan.Find("Container_save").gameObject.SetActive(true);
            this._panelfan.Find("Container_save/btn_savepc").gameObject.SetActive(true);
            this._panelfan.Find("Container_save/btn_save").gameObject.SetActive(false);
            this._panelfan.Find("Container_save/progress").gameObject.SetActive(true);
          }
          else
            this._panelfan.Find("title").gameObject.SetActive(true);
        }
        else
        {
          this._panelfan.Find("Container_share").gameObject.SetActive(false);
          this._panelfan.Find("Container_share/progress").gameObject.SetActive(false);
        }
      }
      // Scheduled even when there is no room, so the score panel still follows.
      CoroutineManager.Instance.Play(3.5f, new System.Action(this.Func_WaitForSecond));
    }

    /// <summary>
    /// Deletes all fan rows, hides the fan panel and keeps only its title, background and space
    /// children active for the next build.
    /// </summary>
    protected virtual void Func_ResetFan()
    {
      UnityEngine.Debug.Log("ResetFan~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
      int childCount = this._center.childCount;
      for (int index = 0; index < childCount; ++index)
        UnityEngine.Object.DestroyImmediate(this._center.GetChild(0).gameObject);
      this._panelfan.gameObject.SetActive(false);
      foreach (Transform child in this._panelfan)
      {
        if (child.name.Equals("title") || child.name.Equals("background") || child.name.Equals("space"))
          child.gameObject.SetActive(true);
        else
          child.gameObject.SetActive(false);
      }
      this._panelCard.gameObject.SetActive(false);
      // Slot "14" is hidden so the winning tile appears only through the tile animation.
      this._panelCard.Find("card/14").gameObject.SetActive(false);
    }

    /// <summary>
    /// If a share was started during the wait, the move to the score panel is dropped and the flag
    /// cleared; otherwise the score panel plays.
    /// </summary>
    protected void Func_WaitForSecond()
    {
      if (this._view == null || this._isShare)
      {
        this._isShare = false;
      }
      else
      {
        this.Func_PlayFen();
      }
    }

    /// <summary>
    /// Clears the fan panel and enables the score panel's animator; the animator's finish event on
    /// the panel calls Func_MoveFinish.
    /// </summary>
    public virtual void Func_PlayFen()
    {
      this._isShare = false;
      this._panelfan.gameObject.SetActive(false);
      this._panelfan.Find("Container_share").gameObject.SetActive(false);
      this.Func_ResetFan();
      this._panelShare.gameObject.SetActive(false);
      this._panelNormal.gameObject.SetActive(false);
      Animator component = this._panelfen.GetComponent<Animator>();
      if (component != null)
        component.enabled = true;
      this._panelfen.gameObject.SetActive(true);
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementMingPai);
    }

    /// <summary>
    /// Runs at most once per settlement because of _isRoll. When handed Panel_effect it stops the
    /// score animator and rolls the scores; the effect itself and the gold sound are shown only
    /// when at most one score is non-negative.
    /// </summary>
    private void Func_FinishWin(GameObject go)
    {
      if (this._isRoll)
        return;
      this._isRoll = true;
      if (go.name.Equals("Panel_effect"))
      {
        this._panelfen.GetComponent<Animator>().enabled = false;
        this._panelfen.GetComponent<UIPanel>().Refresh();
        int num = 0;
        // Counts scores without "-"; with two players 2 is subtracted. Example: four scores "8",
        // "-4", "-4", "0" give 2, so the effect stays hidden.
        foreach (string score in this.gProxy.Scores)
        {
          if (!score.Contains("-"))
            ++num;
        }
        if (this.gProxy.Players.Count == 2)
          num -= 2;
        this.Func_FinishScore();
        if (num > 1)
          return;
        go.SetActive(true);
        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementGold);
      }
      else
        go.SetActive(true);
    }

    /// <summary>
    /// Rolls each player's score label from "0" to the final value over 1.5 seconds, adding a "+"
    /// prefix to positive scores.
    /// </summary>
    protected virtual void Func_FinishScore()
    {
      foreach (GAPlayerSite key in this.gProxy.Players.Keys)
      {
        UILabel component1 = this._tScore[key].Find("Label_+-").GetComponent<UILabel>();
        RollNumber rollNumber = component1.gameObject.GetComponent<RollNumber>();
        // RollNumber is added on first use and reused after that.
        if (rollNumber == null)
          rollNumber = component1.gameObject.AddComponent<RollNumber>();
        component1.text = "0";
        int num = Convert.ToInt32(this.gProxy.Scores[(int) key]);
        rollNumber.cur = num;
        rollNumber.offset = num;
        if (!this.gProxy.Scores[(int) key].Contains("-"))
        {
          if (num > 0)
            rollNumber.sStart = "+";
          else
            rollNumber.sStart = string.Empty;
        }
        else
          rollNumber.sStart = string.Empty;
        rollNumber.time = 1.5f;
        rollNumber.Init();
        rollNumber.Play();
      }
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementNumber);
      // Game type 0 first waits 1.5 seconds to roll the personal money; other types go straight to
      // the final delay.
      if (this.proxy.GameType == 0)
        CoroutineManager.Instance.Play(1.5f, new System.Action(this.PlayMyMoney));
      else
        this.Func_AllFinish();
    }

    /// <summary>
    /// The label starts at money before the round; RollNumber gets the current money as cur and the
    /// round score as offset. Example: money 1500 and score 300 start the label at 1200.
    /// </summary>
    private void PlayMyMoney()
    {
      if (this.proxy.GameType == 0)
      {
        this._myInfo.gameObject.SetActive(true);
        UILabel component1 = this._myInfo.Find("Label_gold").GetComponent<UILabel>();
        int num = Convert.ToInt32(this.gProxy.Scores[0]);
        int offset = this.gProxy.Players[GAPlayerSite.MySite].getCurMoney() - num;
        component1.text = offset.ToString();
        RollNumber rollNumber = component1.gameObject.GetComponent<RollNumber>();
        if (rollNumber == null)
          rollNumber = component1.gameObject.AddComponent<RollNumber>();
        rollNumber.cur = this.gProxy.Players[GAPlayerSite.MySite].getCurMoney();
        rollNumber.offset = num;
        rollNumber.time = 1.5f;
        rollNumber.Init();
        rollNumber.Play();
      }
      this.Func_AllFinish();
    }

    /// <summary>
    /// Waits 3.5 seconds so the final numbers stay on screen before Func_FinishCallBack.
    /// </summary>
    public void Func_AllFinish()
    {
      CoroutineManager.Instance.Play(3.5f, new System.Action(this.Func_FinishCallBack));
    }

    /// <summary>
    /// Only for room type 5: with an end score the normal 3.5 second wait runs, otherwise the
    /// finish callback runs at once.
    /// </summary>
    public void Func_AllFinishFriend()
    {
      if (this.gRoom == null || this.gRoom.room_Type != 5)
        return;
      FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
      if (friendEndScore != null)
        this.Func_AllFinish();
      else
        this.Func_FinishCallBack();
    }

    /// <summary>
    /// Marks the settlement as no longer playing, then decides what comes next; does nothing more
    /// when there is no room.
    /// </summary>
    protected void Func_FinishCallBack()
    {
      this.gProxy.SettlementPlaying = false;
      this.gRoom = GameClient.GetCurGameRoom();
      if (this.gRoom == null)
        return;
      // In room type 5 without an end score, the friend container is shown, the give-up countdown
      // starts, the give-up callback gets true and next is not called.
      if (this.gRoom.room_Type == 5)
      {
        FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
        if (friendEndScore == null)
        {
          this._panelfen.Find("Container_friend").gameObject.SetActive(true);
          this.Func_SetGiveUpButtonState(true);
          this.Func_SetGiveUpState(true);
          GameFacade.Instance.SendNotification("openluckybox", (object) LuckyType.ToPlayEffect);
          return;
        }
      }
      if (this.next == null)
        return;
      this.next();
    }

    /// <summary>
    /// Score panel finished its entry: prepares the win, lose and self-drawn stamps and plays them,
    /// chaining their callbacks to Func_FinishWin.
    /// </summary>
    protected virtual void Func_MoveFinish()
    {
      if (!this.gProxy.CurInfo.IsInit)
        return;
      List<GameObject> gameObjectList = new List<GameObject>();
      foreach (GAPlayerSite key in Enum.GetValues(typeof (GAPlayerSite)))
      {
        Transform transform1 = this._tScore[key].Find("win");
        Transform transform2 = this._tScore[key].Find("lose");
        Transform transform3 = this._tScore[key].Find("zimo");
        transform1.gameObject.SetActive(false);
        transform1.GetComponent<Animator>().enabled = true;
        transform2.gameObject.SetActive(false);
        transform2.GetComponent<Animator>().enabled = true;
        transform3.gameObject.SetActive(false);
        transform3.GetComponent<Animator>().enabled = true;
        // Handlers are removed from every stamp first so no site keeps one from an earlier round.
        transform3.GetComponent<AnimationEventListener>().callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        transform2.GetComponent<AnimationEventListener>().callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        transform1.GetComponent<AnimationEventListener>().callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        // A self-drawn win plays only the zimo stamp, which calls Func_FinishWin itself; otherwise
        // the win and lose stamps are collected in enum order.
        if ((int) key == this.gProxy.CurInfo.WinSite)
        {
          if (this.gProxy.CurInfo.LoseSite == -1)
          {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Seal);
            transform3.GetComponent<AnimationEventListener>().callBack += new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
            transform3.gameObject.SetActive(true);
          }
          else
            gameObjectList.Add(transform1.gameObject);
        }
        if ((int) key == this.gProxy.CurInfo.LoseSite)
          gameObjectList.Add(transform2.gameObject);
      }
      if (gameObjectList.Count <= 0)
        return;
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Seal);
      // Both branches play the lose stamp first: its listener list gets the win stamp and a seal
      // sound, and the win stamp gets Func_FinishWin. This needs both WinSite and LoseSite to
      // match site values so the list holds two entries.
      if (gameObjectList[0].name.Equals("lose"))
      {
        AnimationEventListener component1 = gameObjectList[0].GetComponent<AnimationEventListener>();
        component1.list[0] = gameObjectList[1];
        component1.callBack -= new AnimationEventListener.GameObjectDelegate(this.PlaySealSound);
        component1.callBack += new AnimationEventListener.GameObjectDelegate(this.PlaySealSound);
        AnimationEventListener component2 = gameObjectList[1].GetComponent<AnimationEventListener>();
        component2.callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        component2.callBack += new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        gameObjectList[0].SetActive(true);
      }
      else
      {
        AnimationEventListener component1 = gameObjectList[1].GetComponent<AnimationEventListener>();
        component1.list[0] = gameObjectList[0];
        component1.callBack -= new AnimationEventListener.GameObjectDelegate(this.PlaySealSound);
        component1.callBack += new AnimationEventListener.GameObjectDelegate(this.PlaySealSound);
        AnimationEventListener component2 = gameObjectList[0].GetComponent<AnimationEventListener>();
        component2.callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        component2.callBack += new AnimationEventListener.GameObjectDelegate(this.Func_FinishWin);
        gameObjectList[1].SetActive(true);
      }
    }

    /// <summary>
    /// Plays the seal sound and activates the next stamp it is handed.
    /// </summary>
    private void PlaySealSound(GameObject go)
    {
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Seal);
      go.SetActive(true);
    }

    private IEnumerator PlayGoldSound()
    {
      yield return new WaitForSeconds(1f);
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementGold);
    }

    private void ShareFan()
    {
      Vector3 localPosition1 = this._panelfan.Find("space").localPosition;
      GameObject gameObject1 = null;
      int num1 = 0;
      int num2 = 0;
      AnimationEventListener animationEventListener1 = null;
      foreach (string key in this.gProxy.Fans.Keys)
      {
        ++num2;
        GameObject child = NGUITools.AddChild(this._center.gameObject, this._item);
        child.name = key;
        AnimationEventListener animationEventListener2 = child.transform.Find("fan_effect").GetComponent<AnimationEventListener>();
        AnimationEventListener.Get(animationEventListener2.gameObject).callBack += new AnimationEventListener.GameObjectDelegate(this.Func_Finish);
        animationEventListener2.gameObject.SetActive(true);
        if (animationEventListener1 == null)
        {
          animationEventListener1 = animationEventListener2;
          AnimationEventListener component = this._panelfan.Find("bg_cebter").GetComponent<AnimationEventListener>();
          component.list.Clear();
          component.list.Add(child);
          component.list.Add(this._center.gameObject);
        }
        else
        {
          animationEventListener1.list.Clear();
          animationEventListener1.list.Add(child);
          animationEventListener1 = animationEventListener2;
        }
        UILabel component1 = child.transform.Find("item/Label_name").GetComponent<UILabel>();
        component1.text = key;
        UILabel component2 = child.transform.Find("item/Label_fan").GetComponent<UILabel>();
        component2.text = this.gProxy.Fans[key] + "番";
        int num3 = Convert.ToInt32(this.gProxy.Fans[key]);
        num1 += num3;
        gameObject1 = child;
        child.SetActive(false);
        if (num2 > 4)
        {
          int num4 = num2 - 4;
          child.transform.localPosition = new Vector3(localPosition1.x, (float) (num4 - 1) * localPosition1.y * -1f, 0.0f);
        }
        else
          child.transform.localPosition = new Vector3(0.0f, (float) (num2 - 1) * localPosition1.y * -1f, 0.0f);
      }
      UILabel component3 = this._panelfan.Find("Label_totle").GetComponent<UILabel>();
      component3.text = "合计：" + num1 + "番";
      if (this.gProxy.CurInfo.LoseSite != -1)
        return;
      component3.text = "合计：" + (2 * num1) + "番";
    }

    /// <summary>
    /// Switches to the normal share view and sets _isShare so the timed move to the score panel is
    /// skipped; the pressed button's name picks the action.
    /// </summary>
    protected void Func_NormalShare(GameObject go)
    {
      this._isShare = true;
      this._panelfan.gameObject.SetActive(false);
      this._panelNormal.gameObject.SetActive(true);
      this._panelCard.gameObject.SetActive(false);
      Main.instance.StartCoroutine(this.ShareAction(go.name));
    }

    /// <summary>
    /// After asking the alert mediator to change its tween state, two frames pass before the
    /// callback, so the panel activated by the caller has been drawn by then.
    /// </summary>
    private IEnumerator ShareAction(string name)
    {
      GameFacade.Instance.SendNotification("AlertMediatorset auto tween alert state", (object) false);
      yield return null;
      yield return null;
      if (name.Equals("btn_save") && this.save != null)
        this.save();
      if (name.Equals("btn_savepc") && this.save != null)
        this.save();
      if (name.Equals("btn_wx") && this.shareFriend != null)
        this.shareFriend();
      if (name.Equals("btn_pyq") && this.shareCircle != null)
        this.shareCircle();
    }

    /// <summary>
    /// Same as ShareAction with an extra exit button.
    /// </summary>
    private IEnumerator Func_MatchShareAction(string name)
    {
      GameFacade.Instance.SendNotification("AlertMediatorset auto tween alert state", (object) false);
      yield return null;
      yield return null;
      if (name.Equals("btn_save") && this.save != null)
        this.save();
      if (name.Equals("btn_savepc") && this.save != null)
        this.save();
      if (name.Equals("btn_wx") && this.shareFriend != null)
        this.shareFriend();
      if (name.Equals("btn_pyq") && this.shareCircle != null)
        this.shareCircle();
      if (name.Equals("btn_exit") && this.exit != null)
        this.exit();
    }

    /// <summary>
    /// Fills the normal share panel: share bonus text, player-count logo, room grade text, the
    /// winner's tiles, the score, up to eight fan rows and the player's card. Reads gRoom, so
    /// Func_InitFans must have set it.
    /// </summary>
    protected virtual void Func_InitShareNormal()
    {
      this._panelNormal.GetComponent<UIPanel>().depth = 12;
      // The bonus text and icon show only for a first share and when hall_userinfo[9] is not 1.
      bool isFirstWxShare = MyTableInfo.IsFirstWxShare();
      UILabel component1 = this._panelfan.Find("Container_share/Label").GetComponent<UILabel>();
      component1.text = "分享 +1000";
      if (!isFirstWxShare)
      {
        component1.text = string.Empty;
        this._panelfan.Find("Container_share/Sprite").gameObject.SetActive(false);
      }
      else
        this._panelfan.Find("Container_share/Sprite").gameObject.SetActive(true);
      if (GameClient.hall_userinfo[9] == 1)
      {
        component1.text = string.Empty;
        this._panelfan.Find("Container_share/Sprite").gameObject.SetActive(false);
      }
      // Logo "4" shows for a non-two-player table and logo "2" otherwise.
      bool flag = !this.gProxy.isTwoPeople;
      GameObject gameObject1 = this._panelNormal.Find("logo/4").gameObject;
      GameObject gameObject2 = this._panelNormal.Find("logo/2").gameObject;
      gameObject1.SetActive(flag);
      gameObject2.SetActive(!flag);
      UILabel component2 = this._panelNormal.Find("logo/Label").GetComponent<UILabel>();
      string str = string.Empty;
      GameRoom curGameRoom = GameClient.GetCurGameRoom();
      if (curGameRoom != null && curGameRoom.room_Type == 1)
        str = "挑战";
      // Grades 0 to 4 each pick a grade word in the label; room type 1 adds an extra word; any
      // other grade leaves the label empty.
      switch (this.gRoom.room_grade)
      {
        case 0:
          component2.text = "（新手" + str + "场）";
          break;
        case 1:
          component2.text = "（初级" + str + "场）";
          break;
        case 2:
          component2.text = "（中级" + str + "场）";
          break;
        case 3:
          component2.text = "（高级" + str + "场）";
          break;
        case 4:
          component2.text = "（大师" + str + "场）";
          break;
        default:
          component2.text = string.Empty;
          break;
      }
      this._panelNormal.Find("label_rank").GetComponent<UILabel>().text = this._allFan.ToString() + "番";
      Transform transform1 = this._panelNormal.Find("card/card");
      Transform transform2 = this._panelNormal.Find("card/down");
      Dictionary<string, UISprite> dictionary = new Dictionary<string, UISprite>();
      foreach (Transform child in transform1)
        dictionary.Add(child.name, child.Find("Sprite").GetComponent<UISprite>());
      // The self-drawn mark shows only for a win with no losing site.
      if (this.gProxy.CurInfo.WinSite != -1 && this.gProxy.CurInfo.LoseSite == -1)
        this._panelNormal.Find("zimo").gameObject.SetActive(true);
      else
        this._panelNormal.Find("zimo").gameObject.SetActive(false);
      // Same meld layout as Func_InitCards, on this panel's own slots; unlike there, slot "14"
      // keeps the winning tile visible.
      int num1 = 62;
      int num2 = 126;
      int num3 = 130;
      int num4 = 102;
      int num5 = 5;
      int num6 = 15;
      int num7 = 0;
      int num8 = 0;
      Vector3 localScale = this._threeCard.transform.localScale;
      float x = localScale.x;
      string[] strArray1 = this.gProxy.CurInfo.Cards.Split('_');
      int num9 = 0;
      for (int index = 0; index < transform2.childCount; ++index)
        UnityEngine.Object.Destroy(transform2.GetChild(index).gameObject);
      foreach (UISprite uiSprite in dictionary.Values)
        uiSprite.transform.parent.gameObject.SetActive(true);
      for (int index1 = 0; index1 < strArray1.Length; ++index1)
      {
        string[] strArray2 = strArray1[index1].Split(',');
        string[] strArray3;
        string str1;
        if (index1 == strArray1.Length - 1)
        {
          strArray3 = strArray2;
          str1 = string.Empty;
        }
        else
        {
          strArray3 = new string[strArray2.Length - 1];
          int index2 = 0;
          for (int index3 = 1; index3 < strArray2.Length; ++index3)
          {
            strArray3[index2] = strArray2[index3];
            ++index2;
          }
          str1 = strArray2[0];
        }
        if (index1 != strArray1.Length - 1)
        {
          for (int key = num9 + 1; key < num9 + 4; ++key)
            dictionary[Convert.ToString(key)].transform.parent.gameObject.SetActive(false);
          num9 += 3;
          num8 = num3;
          GameObject target = this._threeCard;
          if (strArray3.Length == 4)
          {
            target = this._fourCard;
            num8 = num4;
          }
          GameObject gameObject3 = this.Func_CreateCard(target, strArray3, transform2, str1);
          gameObject3.transform.localScale = target.transform.localScale;
          if (num7 == 0)
          {
            gameObject3.transform.localPosition = new Vector3((float) num1, (float) num2, 0.0f);
            if (strArray3.Length == 4)
              num7 = num1 + num8 + num6;
            else
              num7 = num1 + num8;
          }
          else if (strArray3.Length == 4)
          {
            gameObject3.transform.localPosition = new Vector3((float) (num7 + num5 + num6), (float) num2, 0.0f);
            num7 = num7 + num5 + num8 + num6 * 2;
          }
          else
          {
            gameObject3.transform.localPosition = new Vector3((float) (num7 + num5), (float) num2, 0.0f);
            num7 = num7 + num5 + num8;
          }
        }
        else
        {
          List<string> stringList = new List<string>(strArray3);
          stringList.Remove(this.gProxy.CurInfo.CurCard);
          for (int index2 = 1; index2 <= stringList.Count; ++index2)
          {
            UISprite uiSprite = dictionary[Convert.ToString(num9 + index2)];
            uiSprite.spriteName = stringList[index2 - 1];
          }
        }
      }
      dictionary["14"].spriteName = this.gProxy.CurInfo.CurCard;
      this._panelNormal.Find("bg_right/Label").GetComponent<UILabel>().text = "kld  " + this.gProxy.Scores[0];
      int num10 = 0;
      GameObject gameObject4 = this._panelNormal.Find("item").gameObject;
      gameObject4.SetActive(false);
      Transform transform3 = this._panelNormal.Find("Grid");
      int childCount = transform3.childCount;
      // Keeps the grid's first child and deletes the rest; DestroyImmediate with index 1 removes
      // the next child each time.
      for (int index = 1; index < childCount; ++index)
        UnityEngine.Object.DestroyImmediate(transform3.GetChild(1).gameObject);
      Vector3 localPosition = transform3.Find("space").localPosition;
      // Rows fill two columns of four: rows 1 to 4 at x 0, rows 5 to 8 at space.x with y
      // restarting. Example: the fifth row sits at (space.x, 0). Every fourth row hides its
      // divider.
      foreach (string key in this.gProxy.Fans.Keys)
      {
        ++num10;
        GameObject child = NGUITools.AddChild(transform3.gameObject, gameObject4);
        UILabel component3 = child.transform.Find("Label_name").GetComponent<UILabel>();
        component3.text = key;
        UILabel component4 = child.transform.Find("Label_fan").GetComponent<UILabel>();
        component4.text = this.gProxy.Fans[key] + "番";
        int num11 = Convert.ToInt32(this.gProxy.Fans[key]);
        child.SetActive(true);
        if (num10 > 4)
        {
          int num12 = num10 - 4;
          child.transform.localPosition = new Vector3(localPosition.x, (float) (num12 - 1) * localPosition.y, 0.0f);
        }
        else
          child.transform.localPosition = new Vector3(0.0f, (float) (num10 - 1) * localPosition.y, 0.0f);
        if (num10 % 4 == 0)
          child.transform.Find("tiao").gameObject.SetActive(false);
      }
      this.Func_InitRoleInfo(this._panelNormal.Find("Container_photo"));
    }

    /// <summary>
    /// Fills the match share panel from GameClient's match info: logo and texts by room type, the
    /// champion's fan count, tiles rebuilt from champion_windata, and share buttons by WeChat
    /// support.
    /// </summary>
    protected virtual void Func_InitShareMatch()
    {
      this._panelShare.GetComponent<UIPanel>().depth = 12;
      this.Func_UpdateShareValue();
      GAGameRoomType gameRoomType1 = GAGameRoomType.Normal;
      UILabel component1 = this._panelShare.transform.Find("logo/Label").GetComponent<UILabel>();
      gameRoomType1 = (GAGameRoomType) this.gRoom.room_Type;
      MatchInfo curMatchInfo = GameClient.GetCurMatchInfo();
      UILabel component2 = this._panelShare.Find("Label_fan").GetComponent<UILabel>();
      component2.text = curMatchInfo.champion_windata[0] + "番";
      UILabel component3 = this._panelShare.Find("Label_alert").GetComponent<UILabel>();
      UILabel component4 = this._panelShare.Find("bg_down/Label_title").GetComponent<UILabel>();
      UILabel component5 = this._panelShare.Find("bg_down/Label").GetComponent<UILabel>();
      GameObject gameObject = this._panelShare.Find("bg_down/icon").gameObject;
      // INVITEGAME names the player and the other three seats in the alert text; ZLS shows the
      // award value with thousands separators and an icon chosen by award type.
      if (gameRoomType1 == GAGameRoomType.INVITEGAME)
      {
        this._panelShare.transform.Find("logo/friend").gameObject.SetActive(true);
        component1.text = "3020009";
        component1.transform.localPosition = new Vector3(163f, -1f, 0.0f);
        component4.text = "赢得话费  :";
        component5.text = "hf" + curMatchInfo.cur_game_room.match_award_desc;
        component3.text = "【" + this.gProxy.Players[GAPlayerSite.MySite].username + "】称霸 [F3A603]话费邀请赛[-]，打败了 " + this.gProxy.Players[GAPlayerSite.Right].username + "、" + this.gProxy.Players[GAPlayerSite.Opposite].username + "、" + this.gProxy.Players[GAPlayerSite.Left].username + "，赢得比赛！";
      }
      else if (gameRoomType1 == GAGameRoomType.ZLS)
      {
        this._panelShare.transform.Find("logo/zls").gameObject.SetActive(true);
        component1.text = "3020009";
        component4.text = "赢得奖金  :";
        component5.text = curMatchInfo.award_value.ToString("N0");
        UITexture component6 = gameObject.GetComponent<UITexture>();
        UISprite component7 = gameObject.GetComponent<UISprite>();
        component6.enabled = false;
        component7.enabled = false;
        // Award type 0 and 2 show a named sprite at its pixel size, type 1 shows a texture; any
        // other type leaves both hidden.
        switch (curMatchInfo.cur_game_room.match_award_type)
        {
          case 0:
            component7.enabled = true;
            component7.spriteName = "快乐豆";
            component7.MakePixelPerfect();
            break;
          case 2:
            component7.enabled = true;
            component7.spriteName = "分享界面钻石";
            component7.MakePixelPerfect();
            break;
          case 1:
            component6.enabled = true;
            component6.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_05");
            break;
        }
        component3.text = GATextManager.Instance.GetByID("2301121", this.gProxy.Players[GAPlayerSite.MySite].username, this.gProxy.Players[GAPlayerSite.Right].username, this.gProxy.Players[GAPlayerSite.Opposite].username, this.gProxy.Players[GAPlayerSite.Left].username);
      }
      Transform transform1 = this._panelShare.Find("card/card");
      Transform transform2 = this._panelShare.Find("card/down");
      Dictionary<string, UISprite> dictionary = new Dictionary<string, UISprite>();
      foreach (Transform child in transform1)
        dictionary.Add(child.name, child.Find("Sprite").GetComponent<UISprite>());
      // champion_windata[2] is comma-separated: the first entry is the hand packed as
      // two-character tile codes, the rest are melds packed as a one-character type followed by
      // tile codes.
      List<string> stringList1 = new List<string>(curMatchInfo.champion_windata[2].Split(','));
      string str1 = stringList1[0];
      // Inserts commas every two characters, from the end back. Example: "aabbcc" becomes
      // "aabb,cc" then "aa,bb,cc".
      for (int index = str1.Length / 2 - 1; index > 0; --index)
        str1 = str1.Substring(0, index * 2) + "," + str1.Remove(0, index * 2);
      stringList1.RemoveAt(0);
      for (int index1 = 0; index1 < stringList1.Count; ++index1)
      {
        // Rewrites a meld into the Cards format. Example: "1aabbcc" becomes "1,aa,bb,cc"; an
        // eight-character tile part such as "aabbccdd" gets the extra comma first and becomes
        // "aa,bb,cc,dd".
        string str2 = stringList1[index1];
        char ch = str2[0];
        string str3 = ch.ToString();
        string str4 = str2.Substring(1);
        int length = str4.Length;
        if (length == 8)
          str4 = str4.Substring(0, 6) + "," + str4.Remove(0, 6);
        string str5 = str4.Substring(0, 4) + "," + str4.Remove(0, 4);
        string str6 = str5.Substring(0, 2) + "," + str5.Remove(0, 2);
        stringList1[index1] = str3 + "," + str6;
      }
      // The hand goes last so the list matches the layout's rule that the final group is the hand.
      stringList1.Add(str1);
      int num1 = 62;
      int num2 = 126;
      int num3 = 130;
      int num4 = 102;
      int num5 = 5;
      int num6 = 15;
      int num7 = 0;
      int num8 = 0;
      Vector3 localScale = this._threeCard.transform.localScale;
      float x = localScale.x;
      int num9 = 0;
      for (int index = 0; index < transform2.childCount; ++index)
        UnityEngine.Object.Destroy(transform2.GetChild(index).gameObject);
      foreach (UISprite uiSprite in dictionary.Values)
        uiSprite.transform.parent.gameObject.SetActive(true);
      for (int index1 = 0; index1 < stringList1.Count; ++index1)
      {
        // Empty entries are dropped so stray commas give no blank tiles.
        string[] strArray1 = stringList1[index1].Split(new char[1]
        {
          ','
        }, StringSplitOptions.RemoveEmptyEntries);
        string[] strArray2;
        string str7;
        if (index1 == stringList1.Count - 1)
        {
          strArray2 = strArray1;
          str7 = string.Empty;
        }
        else
        {
          strArray2 = new string[strArray1.Length - 1];
          int index2 = 0;
          for (int index3 = 1; index3 < strArray1.Length; ++index3)
          {
            strArray2[index2] = strArray1[index3];
            ++index2;
          }
          str7 = strArray1[0];
        }
        if (index1 != stringList1.Count - 1)
        {
          for (int key = num9 + 1; key < num9 + 4; ++key)
            dictionary[Convert.ToString(key)].transform.parent.gameObject.SetActive(false);
          num9 += 3;
          num8 = num3;
          GameObject target = this._threeCard;
          if (strArray2.Length == 4)
          {
            target = this._fourCard;
            num8 = num4;
          }
          GameObject gameObject3 = this.Func_CreateCard(target, strArray2, transform2, str7);
          gameObject3.transform.localScale = target.transform.localScale;
          if (num7 == 0)
          {
            gameObject3.transform.localPosition = new Vector3((float) num1, (float) num2, 0.0f);
            if (strArray2.Length == 4)
              num7 = num1 + num8 + num6;
            else
              num7 = num1 + num8;
          }
          else if (strArray2.Length == 4)
          {
            gameObject3.transform.localPosition = new Vector3((float) (num7 + num5 + num6), (float) num2, 0.0f);
            num7 = num7 + num5 + num8 + num6 * 2;
          }
          else
          {
            gameObject3.transform.localPosition = new Vector3((float) (num7 + num5), (float) num2, 0.0f);
            num7 = num7 + num5 + num8;
          }
        }
        else
        {
          List<string> stringList2 = new List<string>(strArray2);
          // champion_windata[1] is the winning tile: removed from the hand once and shown in slot
          // "14".
          stringList2.Remove(curMatchInfo.champion_windata[1]);
          for (int index2 = 1; index2 <= stringList2.Count; ++index2)
          {
            UISprite uiSprite = dictionary[Convert.ToString(num9 + index2)];
            uiSprite.spriteName = stringList2[index2 - 1];
          }
        }
      }
      dictionary["14"].spriteName = curMatchInfo.champion_windata[1];
      GameObject gameObject1 = this._panelShare.Find("Container_share/btn_wx").gameObject;
      GameObject gameObject2 = this._panelShare.Find("Container_share/btn_pyq").gameObject;
      // Save to device is replaced by the savepc button; WeChat buttons show only when WeChat is
      // installed and supports sending.
      this._panelShare.Find("Container_share/btn_savepc").gameObject.SetActive(true);
      this._panelShare.Find("Container_share/btn_save").gameObject.SetActive(false);
      if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
      {
        gameObject1.SetActive(true);
        gameObject2.SetActive(true);
      }
      else
      {
        gameObject1.SetActive(false);
        gameObject2.SetActive(false);
      }
      this.Func_InitRoleInfo(this._panelShare.Find("Container_photo"));
    }

    /// <summary>
    /// Opens the match share panel on its own with the buttons visible and the photo block hidden;
    /// does nothing after the view is gone.
    /// </summary>
    public void Func_ShareMatch()
    {
      if (this._view == null)
        return;
      this._panelfan.gameObject.SetActive(false);
      this._panelfen.gameObject.SetActive(false);
      this._panelCard.gameObject.SetActive(false);
      this._panelLiu.gameObject.SetActive(false);
      this._panelNormal.gameObject.SetActive(false);
      this._panelShare.gameObject.SetActive(true);
      this._panelShare.Find("Container_share").gameObject.SetActive(true);
      this._panelShare.Find("Container_photo").gameObject.SetActive(false);
      this._view.gameObject.SetActive(true);
      this.Func_InitShareMatch();
    }

    /// <summary>
    /// Keeps the share bonus text and icon only for a first share on a device where WeChat is
    /// installed and supports sending.
    /// </summary>
    protected void Func_UpdateShareValue()
    {
      bool isFirstWxShare = MyTableInfo.IsFirstWxShare();
      this._panelShare.Find("Container_share/Sprite").gameObject.SetActive(true);
      UILabel component = this._panelShare.Find("Container_share/Label").GetComponent<UILabel>();
      component.text = "分享 +1000";
      if (!isFirstWxShare)
      {
        component.text = string.Empty;
        this._panelShare.Find("Container_share/Sprite").gameObject.SetActive(false);
      }
      else
      {
        if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
          return;
        component.text = string.Empty;
        this._panelShare.Find("Container_share/Sprite").gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Hides the buttons and shows the photo block before the delayed action, so two frames later
    /// the panel shows the photo instead of the buttons.
    /// </summary>
    protected void ClickShare(GameObject go)
    {
      this._panelShare.Find("Container_share").gameObject.SetActive(false);
      this._panelShare.Find("Container_photo").gameObject.SetActive(true);
      Main.instance.StartCoroutine(this.Func_MatchShareAction(go.name));
    }

    /// <summary>
    /// Fills a player card for MySite: avatar, name and today's date as yyyy-MM-dd.
    /// </summary>
    protected void Func_InitRoleInfo(Transform tRole)
    {
      string str = this.gProxy.Players[GAPlayerSite.MySite].head_img.ToString();
      UITexture uiTexture;
      // The head texture is created under icon on first use, 80 by 80 at depth 4, and found again
      // as icon/head on later calls.
      if (tRole.Find("icon").childCount == 0)
      {
        uiTexture = NGUITools.AddWidget<UITexture>(tRole.Find("icon").gameObject, int.MaxValue);
        uiTexture.name = "head";
        uiTexture.depth = 4;
        uiTexture.width = 80;
        uiTexture.height = 80;
      }
      else
        uiTexture = tRole.Find("icon/head").GetComponent<UITexture>();
      if (str.Equals("0"))
      {
        string sGameHeadName = this.Func_SetHeadIcon(this.gProxy.Players[GAPlayerSite.MySite].userSex == 1 ? 1 : 0);
        string id = sGameHeadName.PadLeft(9, '0');
        Texture2D texture2D = GAHeadPortraitView.Func_FindHeadIconToID(id);
        uiTexture.mainTexture = texture2D;
      }
      else
      {
        string id = str.PadLeft(9, '0');
        uiTexture.mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(id);
      }
      UILabel component1 = tRole.Find("Label_name").GetComponent<UILabel>();
      component1.text = this.gProxy.Players[GAPlayerSite.MySite].username;
      UILabel component2 = tRole.Find("Label_time").GetComponent<UILabel>();
      component2.text = DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Hides the buttons, clears seat "0"'s gold label and share state, then hides the whole view;
    /// does nothing once the view is gone.
    /// </summary>
    public void Func_Hide()
    {
      if (this._view == null)
        return;
      this.Func_InitFenButton(false);
      this._panelfen.Find("0/Label_gold").GetComponent<UILabel>().text = string.Empty;
      this._isShare = false;
      this._view.SetActive(false);
    }

    /// <summary>
    /// Returns the first avatar config entry whose last character is '0' for sex 1, or '1'
    /// otherwise, after removing carriage returns; returns an empty string when none match. An
    /// empty entry also matches, because LastIndexOf gives -1 and Length - 1 is -1.
    /// </summary>
    protected string Func_SetHeadIcon(int sex)
    {
      string str1 = string.Empty;
      List<string> config = (GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy).GetConfig();
      List<string> stringList = new List<string>();
      for (int index = 0; index < config.Count; ++index)
      {
        string str2 = config[index].Replace("\r", string.Empty);
        int num1;
        if (sex == 1)
          num1 = str2.LastIndexOf("0");
        else
          num1 = str2.LastIndexOf("1");
        if (num1 == str2.Length - 1)
          stringList.Add(str2);
      }
      if (stringList.Count > 0)
        str1 = stringList[0];
      return str1;
    }

    /// <summary>
    /// Shows the continue and return buttons fully or makes them invisible without deactivating
    /// them.
    /// </summary>
    public void SetButtonAlpha(bool flag)
    {
      UISprite component1 = this._panelfen.Find("btn_goon").GetComponent<UISprite>();
      UISprite component2 = this._panelfen.Find("btn_return").GetComponent<UISprite>();
      if (flag)
      {
        component1.alpha = 1f;
        component2.alpha = 1f;
      }
      else
      {
        component1.alpha = 0.0f;
        component2.alpha = 0.0f;
      }
    }

    /// <summary>
    /// True when the fan panel or the score panel is active in the hierarchy.
    /// </summary>
    public bool GetActive()
    {
      bool flag = false;
      if (this._panelfan.gameObject.activeInHierarchy || this._panelfen.gameObject.activeInHierarchy)
        flag = true;
      return flag;
    }

    /// <summary>
    /// Draw display: stops background music, plays the draw sound and shows only the draw panel.
    /// </summary>
    public void Func_ShowLiuju()
    {
      MahjongSoundPlay.Instance.StopBackgroundSound();
      MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.FlowBureau);
      this._panelLiu.gameObject.SetActive(true);
      this._panelfan.gameObject.SetActive(false);
      this._panelfen.gameObject.SetActive(false);
      this._panelNormal.gameObject.SetActive(false);
      this._panelShare.gameObject.SetActive(false);
      this._panelCard.gameObject.SetActive(false);
      this._view.SetActive(true);
    }

    /// <summary>
    /// Unsubscribes itself from the arrow so it runs once per registration made in Func_InitFans,
    /// then activates the object.
    /// </summary>
    protected void Func_FinishArrow(GameObject go)
    {
      AnimationEventListener.Get(this._panelfan.Find("arrow").gameObject).callBack -= new AnimationEventListener.GameObjectDelegate(this.Func_FinishArrow);
      go.SetActive(true);
    }

    /// <summary>
    /// Notifies the lucky-box listener, calls clickReady and hides the score panel.
    /// </summary>
    protected void ClickReady(GameObject go)
    {
      GameFacade.Instance.SendNotification("openluckybox", (object) LuckyType.ToPlayEffect);
      if (this.clickReady != null)
        this.clickReady();
      this._panelfen.gameObject.SetActive(false);
    }

    protected void Func_ClickGiveUp(GameObject go)
    {
      if (this.clickGiveUp == null)
        return;
      this.clickGiveUp();
    }

    public void SetGiveUpButtonTip(bool state)
    {
      this.fgiveup.transform.Find("tip").gameObject.SetActive(state);
      this.fgiveup.transform.Find("tip/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330008");
    }

    /// <summary>
    /// While a game is being played the friend container stays hidden and the per-frame
    /// subscription is left as it is; otherwise the container follows state, and the countdown is
    /// subscribed once or removed.
    /// </summary>
    public void Func_SetGiveUpButtonState(bool state)
    {
      if (GameClient.IsOnPlaying())
      {
        this._panelfen.Find("Container_friend").gameObject.SetActive(false);
      }
      else
      {
        this._panelfen.Find("Container_friend").gameObject.SetActive(state);
        this.SetGiveUpButtonTip(false);
        if (state)
        {
          Main.updateEvent -= new Action(this.Func_UpdateGiveUpLabel);
          Main.updateEvent += new Action(this.Func_UpdateGiveUpLabel);
        }
        else
          this.Func_StopGiveUpUpdate();
      }
    }

    /// <summary>
    /// Called every frame through Main.updateEvent: -1 shows the label without a number and stops;
    /// any other value is appended, and reaching 0 stops the updates.
    /// </summary>
    public void Func_UpdateGiveUpLabel()
    {
      int partEndWaitTime = FriendTable.GetPartEndWaitTime();
      if (partEndWaitTime == -1)
      {
        this._lbGiveUp.text = GATextManager.Instance.GetByID("330009");
        this.Func_StopGiveUpUpdate();
      }
      else
      {
        this._lbGiveUp.text = GATextManager.Instance.GetByID("330009") + " " + partEndWaitTime;
        if (partEndWaitTime != 0)
          return;
        this.Func_StopGiveUpUpdate();
      }
    }

    public void Func_StopGiveUpUpdate()
    {
      Main.updateEvent -= new Action(this.Func_UpdateGiveUpLabel);
    }

    /// <summary>
    /// Hook called by Func_WaitForEffect in room type 5; the base version does nothing.
    /// </summary>
    public virtual void Func_ShowFriendLiuJu()
    {
    }

    /// <summary>
    /// Passes the state to showGiveUp when set.
    /// </summary>
    public void Func_SetGiveUpState(bool state)
    {
      if (this.showGiveUp == null)
        return;
      this.showGiveUp(state);
    }
  }
}
