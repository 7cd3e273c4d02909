/*
 * Adapts the shared playback view for this variant. It uses this variant's way names and binds
 * four seat slots with position labels. It then builds a PBSettlement_ys, initialises its UI and
 * enables its modified mode when the record's special play ways include the value 13. The
 * remaining overrides pass straight through to the base view.
 */
using CalneLor;
using RenvoVio.BaseCom;
using UnityEngine;
using System.Collections.Generic;

namespace PelleVex
{
    public class YS_MahjongPlayBackView : MahjongPlayBackView
    {
        public YS_MahjongPlayBackView(UIAsset asset) : base(asset)
        {
        }

        public override void InitRoomInfo(FrdGameRecObj gameRecord, FrdGameRecPartItem gameRecordPart)
        {
            base.InitRoomInfo(gameRecord, gameRecordPart);
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            wayNames = YanShanGameMenuMediator.wayNames;
        }

        public override void InitPBPlayerManager()
        {
            // Seats, icons and position labels are bound by index 0 to 3 from the desk hierarchy.
            playerManager = new PBPlayerManager_ys();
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

     

        public override void InitPBSettlement(FrdGameRecObj gameRecord)
        {
            settlementManager = new PBSettlement_ys(settlement, gameRecord.gameid);
            // InitUi binds the settlement templates before CheckModi can flag the manager and
            // before any SetSettlement call uses them.
            settlementManager.InitUi();
            CheckModi(gameRecord);
        }

        private void CheckModi(FrdGameRecObj gameRecord)
        {
            List<int> play_way = gameRecord.spePlayWaysItem;
            // This needs a non-empty play-way list and both lbPlay_mode and wayNames set;
            // otherwise the flag is left as it was.
            if (play_way != null && play_way.Count > 0 && lbPlay_mode != null && wayNames != null)
            {
                for (int i = 0; i < play_way.Count; i++)
                {
                    // The scan stops at the first matching entry, so repeated entries change
                    // nothing.
                    if (play_way[i] == 13)//多金魔改
                    {
                        settlementManager.SetModi(true);
                        break;
                    }
                }
            }
        }
            /// <summary>
            /// These overrides defer entirely to the base view's behaviour.
            /// </summary>
            public override void StopAutoPlay()
            {
                base.StopAutoPlay();
            }

            public override void CancleUpdate()
            {
                base.CancleUpdate();
            }

            public override void ShowGuide()
            {
                base.ShowGuide();
            }

            public override void Play(GameObject go)
            {
                base.Play(go);
            }

            public override void Stop(GameObject go)
            {
                base.Stop(go);
            }

            public override void Pre(GameObject go)
            {
                base.Pre(go);
            }

            public override void Next(GameObject go)
            {
                base.Next(go);
            }
    }
}
