/*
 * Resumes a friend-hall request that was cut off by a connection problem, chosen by the static
 * GARoomProxy reconnect state 1 to 7, and acts only when no game scene is loaded. The int body
 * picks the path: 0 retries the stored request and any other value shows the network-error alert.
 * A request that returns a value above 0 leads to networkTryAgain, which locks the UI and logs
 * into the friend hall again. The error alert offers that retry or doNotTryAgain, which clears the
 * stored state. Named locks and loading panels are released along the way.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;

using RenvoVio.BaseCom;

namespace PelleVex {
    public class GAReconnectFriendHallCmd : SimpleCommand {
        #region implemented abstract members of Command
        public override void Execute (INotification notification)
        {
            // Defaults to 0 (retry) when there is no body; a body that is not an int makes the
            // cast throw.
            int is_besure = 0;
            if(notification.Body != null)
            {
                is_besure = (int)notification.Body;
            }

            // Releases the lock set by an earlier networkTryAgain, whatever the state.
            GAUIMask.InstanceVar.Func_UnLock("friend table server try again");
            GAUILoading.InstanceVar.Func_Hide("friend table server try again");
            if(Main.instance.scene == null)
            {
                if(GARoomProxy.iReconnectFriendHallStateVar == 1)
                {

                    if(is_besure == 0)
                    {
                        // State 1 fetches the whole record list again; a result above 0 leads to
                        // networkTryAgain.
                        int rest = FrdGameRecList.StartGetGameRecList();
                        if(rest > 0)
                        {
                            networkTryAgain();
                        }

                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }

                }

                else if(GARoomProxy.iReconnectFriendHallStateVar == 2)
                {
                    if(is_besure == 0)
                    {
                        // State 2 fetches one record's details again using the stored record id.
                        int rest = FrdGameRecList.StartGetGameRecPartInfo(GARoomProxy.iGetRecordIDVar);
                        if(rest > 0)
                        {
                            networkTryAgain();
                        }
                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }
                }
                else if(GARoomProxy.iReconnectFriendHallStateVar == 3)
                {
                    if(is_besure == 0)
                    {
                        // State 3 replays by the stored video code; with no code, nothing is
                        // requested.
                        if(!string.IsNullOrEmpty(GARoomProxy.sVideoCodeVar))
                        {
                            int rest = FrdGameRecList.StartGetGameRecPartVideo(GARoomProxy.sVideoCodeVar);
                            if(rest > 0)
                            {
                                networkTryAgain();
                            }
                        }
                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }

                }
                else if(GARoomProxy.iReconnectFriendHallStateVar == 4)
                {
                    if(is_besure == 0)
                    {
                        // State 4 replays the external video code held by the playback proxy,
                        // locking the UI under "fast start playback" before the request.
                        var pro = (PlayBackProxy)GameFacade.Instance.RetrieveProxy("PlayBackProxy");
                        if(!string.IsNullOrEmpty(pro.extern_video_code))
                        {
                            GAUIMask.InstanceVar.Func_Lock("fast start playback");
                            GAUILoading.InstanceVar.Func_Show("fast start playback");

                            int rest = FrdGameRecList.StartGetGameRecPartVideo(pro.extern_video_code);
                            if(rest > 0)
                            {
                                networkTryAgain();
                            }

                            // Public alerts close after the request starts, whether or not a retry
                            // was triggered.
                            GameFacade.Instance.SendNotification("AlertMediatorexitalertpublic");

                        }
                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }
                }
                else if(GARoomProxy.iReconnectFriendHallStateVar == 5)
                {
                    // States 5 to 7 each release the "openfriendclub" lock first; on retry, state
                    // 5 refreshes club data.
                    GAUIMask.InstanceVar.Func_UnLock("openfriendclub");
                    GAUILoading.InstanceVar.Func_Hide("openfriendclub");
                    if(is_besure == 0)
                    {
                        SendNotification("RoomMediatorrefresh club data");
                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }
                }
                else if(GARoomProxy.iReconnectFriendHallStateVar == 6)//重新打开房间
                {
                    GAUIMask.InstanceVar.Func_UnLock("openfriendclub");
                    GAUILoading.InstanceVar.Func_Hide("openfriendclub");
                    if(is_besure == 0)
                    {
                        // State 6 reopens the friend club on retry.
                        SendNotification("openfriendclub");
                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }
                }
                else if(GARoomProxy.iReconnectFriendHallStateVar == 7)
                {
                    GAUIMask.InstanceVar.Func_UnLock("openfriendclub");
                    GAUILoading.InstanceVar.Func_Hide("openfriendclub");
                    if(is_besure == 0)
                    {
                        // State 7 locks "openfriendclub" again with 99 before asking to exit the
                        // current club by its stored id.
                        GAUIMask.InstanceVar.Func_Lock("openfriendclub", 99);
                        GAUILoading.InstanceVar.Func_Show("openfriendclub");
                        int rest = FrdClub.ClickExitClub(GARoomProxy.iCurrentClubIdVar);
                        if(rest > 0)
                        {
                            networkTryAgain();
                        }                       
                    }
                    else
                    {
                        showNetWorkErrorSign();
                    }
                }
            }
        }

        /// <summary>
        /// Locks the UI under its own key with 59 and logs into the friend room hall again; the
        /// unlock at the top of Execute releases this key.
        /// </summary>
        private void networkTryAgain()
        {
            GAUIMask.InstanceVar.Func_Lock("friend table server try again", 59);
            GAUILoading.InstanceVar.Func_Show("friend table server try again");
            GARoomProxy roompro = (GARoomProxy)GameFacade.Instance.RetrieveProxy("RoomProxy");
            roompro.Func_LoginFriendRoomHall();
        }

        /// <summary>
        /// Shows an alert whose two buttons call doNotTryAgain (red) and networkTryAgain (green).
        /// It then releases each named lock and loading panel that this command or the record views
        /// may have left showing.
        /// </summary>
        private void showNetWorkErrorSign()
        {
            GameFacade.Instance.SendNotification("AlertMediatorshow message",new AlertInfo(GATextManager.Instance.GetByID("330022"),GATextManager.Instance.GetByID("130080"),GATextManager.Instance.GetByID("260006"),
                GATextManager.Instance.GetByID("130003"),
				doNotTryAgain, networkTryAgain,BtnColor.red,BtnColor.green,false));

            GAUIMask.InstanceVar.Func_UnLock("fast start playback");
            GAUILoading.InstanceVar.Func_Hide("fast start playback");

            GAUIMask.InstanceVar.Func_UnLock("RecordMediatorget all record");
            GAUILoading.InstanceVar.Func_Hide("RecordMediatorget all record");

            GAUIMask.InstanceVar.Func_UnLock("RecordMediatorget detail record");
            GAUILoading.InstanceVar.Func_Hide("RecordMediatorget detail record");

            GAUIMask.InstanceVar.Func_UnLock("RecordMediatorshow record by video code");
            GAUILoading.InstanceVar.Func_Hide("RecordMediatorshow record by video code");

            GAUIMask.InstanceVar.Func_UnLock("friend table server try again");
            GAUILoading.InstanceVar.Func_Hide("friend table server try again");

            GAUIMask.InstanceVar.Func_UnLock("openfriendclub");
            GAUILoading.InstanceVar.Func_Hide("openfriendclub");
        }

        /// <summary>
        /// Gives up: the state becomes -1, which matches none of the branches in Execute, and the
        /// stored record id and video codes are cleared before the record locks are released.
        /// </summary>
        private void doNotTryAgain()
        {
            GARoomProxy.iReconnectFriendHallStateVar = -1;

            var pro = (PlayBackProxy)GameFacade.Instance.RetrieveProxy("PlayBackProxy");
            pro.extern_video_code = string.Empty;
            
            GARoomProxy.iGetRecordIDVar = 0;
            GARoomProxy.sVideoCodeVar = string.Empty;


            GAUIMask.InstanceVar.Func_UnLock("RecordMediatorget all record");
            GAUILoading.InstanceVar.Func_Hide("RecordMediatorget all record");

            GAUIMask.InstanceVar.Func_UnLock("RecordMediatorget detail record");
            GAUILoading.InstanceVar.Func_Hide("RecordMediatorget detail record");

            GAUIMask.InstanceVar.Func_UnLock("RecordMediatorshow record by video code");
            GAUILoading.InstanceVar.Func_Hide("RecordMediatorshow record by video code");

            GAUIMask.InstanceVar.Func_UnLock("friend table server try again");
            GAUILoading.InstanceVar.Func_Hide("friend table server try again");
        }
        #endregion
    }
}
