/*
 * Adapts the shared mahjong playback view for this variant. It binds the "settlement_thd" panel
 * and this variant's way names, sets up four seats with position labels, and shows each player
 * with a direction label relative to the dealer plus an owner flag. It also creates a
 * PBSettlement_thd and hands it the player images. On the last playback step it opens the
 * settlement only when the end data shows a draw.
 */
using CalneLor;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    public class TDH_MahjongPlayBackView : MahjongPlayBackView
    {
        public TDH_MahjongPlayBackView(UIAsset asset) : base(asset)
        {
        }

		public override void InitRoomInfo(FrdGameRecObj gameRecord, FrdGameRecPartItem gameRecordPart)
        {
            base.InitRoomInfo(gameRecord, gameRecordPart);
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            settlement = _view.transform.Find("settlement_thd").gameObject;
            wayNames = TuiDaoHuGameMenuMediator.wayNames;
        }

        public override void InitPBPlayerManager()
        {
            // Four position slots and seats are bound by index, so seat i lines up with icon i and
            // label i.
            playerManager = new PBPlayerManager_tdh();
            lbPositionWhite = new UILabel[4];
            positionIcon = new GameObject[4];
            Transform trans = _view.transform.Find("desk/center/position");
            for (int i = 0; i < 4; i++)
            {
                positionIcon[i] = trans.Find(i + "/icon").gameObject;
                lbPositionWhite[i] = trans.Find(i + "/white").GetComponent<UILabel>();
                playerManager.AddPlayer(i, _view.transform.Find("desk/seats/" + i).gameObject);
            }
        }

        public override void InitPlayerInfo(FrdGameRecObj gameRecord, FrdGameRecPartItem gameRecordPart)
        {
            //设置顺序
            string[] arrPosition = new string[] { "东", "南", "西", "北" };
            // game_init_data[0] is the dealer seat, which gets its own label instead of a
            // direction.
            int zhuang = gameRecordPart.part_video.game_init_data[0];

            int[] arr = gameRecordPart.part_video.game_init_data;
            for (int i = 0; i < gameRecord.site_count; i++)
            {

                lbPositionWhite[i].text = string.Empty;
                if (i == zhuang)
				{
                    lbPositionWhite[i].text = "庄";
                    lbPositionWhite[i].gameObject.SetActive(true);
                } else
                {
                    // Non-dealer seats get their offset from the dealer wrapped into 1..3; with
                    // dealer 1, seat 2 gets 1, seat 3 gets 2 and seat 0 gets -1 + 4 = 3.
                    int pos = i - zhuang > 0 ? i - zhuang : i - zhuang + 4;
                    lbPositionWhite[i].text = arrPosition[pos];
                    lbPositionWhite[i].gameObject.SetActive(true);
                }

                //房主标识
                bool owner = false;
                // The owner flag is set only for the seat the record reports as room owner.
                if (i == gameRecord.GetRoomOwnerDSite())
                {
                    owner = true;
                }
				playerManager.ShowPlayer(i, gameRecord.view_player_uname[i], gameRecord.view_play_userid[i], gameRecord.view_player_image[i], gameRecordPart.part_video.init_score[i],0,0, owner);
            }
        }

        public override void InitPBSettlement(FrdGameRecObj gameRecord)
        {
            settlementManager = new PBSettlement_thd(settlement, gameRecord.gameid);
        	// The image array is stored so SetSettlement can load each seat's avatar by index.
        	settlementManager.SetImage (gameRecord.view_player_image);
        }

	/// <summary>
	/// These overrides defer entirely to the base view's behaviour.
	/// </summary>
	public override void StopAutoPlay(){
		base.StopAutoPlay ();
	}

	public override void CancleUpdate(){
		base.CancleUpdate ();
	}

	public override void ShowGuide(){
		base.ShowGuide ();
	}

	public override void Play(GameObject go){
		base.Play (go);
	}

	public override void Stop(GameObject go){
		base.Stop (go);
	}

	public override void Pre(GameObject go){
		base.Pre (go);
	}

	public override void Next(GameObject go){
		base.Next (go);
	}

	public override void PlayGame ()
	{
        base.PlayGame();
        // Acts only on the final step, and only when game_end_data is non-empty with both its
        // first two values at -1.
        if (currentStep == totalStep - 1)
        {
            if (_gameRecordPart.part_video.game_end_data != null && _gameRecordPart.part_video.game_end_data.Length > 0)
            {
                int zimo_site = _gameRecordPart.part_video.game_end_data[0];
                int lose_site = _gameRecordPart.part_video.game_end_data[1];
                if (zimo_site == -1 && lose_site == -1)
                {
                    settlementManager.Show();
                }
            }
        }
	}

	}
}
