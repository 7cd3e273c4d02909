/*
 * Runs the loading sequence and server-command handling for this game's table, and passes work on
 * to the mediators as named notifications. Loading happens in a set order. Func_Load keeps the
 * screen awake, locks the UI mask and starts audio loading. The audio callback fills _loadList,
 * subscribes LoadFinish on both mediators and then sends their load notifications. When _loadList
 * empties, Func_Init binds the scene, shows the luck box and releases the mask. The static
 * GAAnimalRunProxy flags are shared state: Func_CardShape sets the animation flag, which makes
 * Func_Restitution ignore reconnection data, and logout resets all three flags.
 */
using Common;
using PelleVex;
using PureMVC.Interfaces;
using RenvoVio.Client_Animal;
using RenvoVio.GameHall;
using System.Collections.Generic;
using UnityEngine;

namespace ZenvaNo
{
    //实例化自己的mediator
    //gamebase只能获取到Game类
    //所以要有基类Mediator（实例化view管理）
    public class AnimalrunGameBase : GAGameBase
    {
        /// <summary>
        /// Names of mediators that have not yet reported loading. InitAssetsInfo fills it,
        /// LoadFinish empties it, and Func_Init runs when it reaches zero.
        /// </summary>
        protected List<string> _loadList;//保存需加载的资源

        public AnimalrunGameBase()
        {
            // Created here so InitAssetsInfo and LoadFinish never meet a null list.
            _loadList = new List<string>();
        }

        public override void Func_Load()
        {
            // Stays on for the whole table session; Func_BackLoginUnLoad turns it off again.
            Main.instance.ForceKeepScreen = true;

            //mask
            GAUIMask.InstanceVar.Func_Lock("AnimalrunMediatorload", 99);

            //_控制切后台音效和背景
            GAAudioClipManager.Instance.StartLoadingCur(LoadAudioFinish);
        }

        /// <summary>
        /// The flag argument is ignored. The three steps must run in this order: the names and
        /// handlers have to be in place before LoadAssets asks the mediators to load, or a report
        /// would have no handler and Func_Init would never run.
        /// </summary>
        private void LoadAudioFinish(bool flag)
        {
            this.InitAssetsInfo();
            this.InitLoadCallBack();
            this.LoadAssets();
        }

        /// <summary>
        /// 初始化资源信息
        /// </summary>
        public void InitAssetsInfo()
        {
            // Cleared so a repeated load starts with exactly these two names. Remove drops only
            // one copy of a name, so a leftover duplicate would keep Count above zero and block
            // Func_Init.
            _loadList.Clear();
            // Each entry must equal the mediator's MediatorName, because LoadFinish removes
            // entries by that name.
            _loadList.Add("LuckBoxMediator");//加载界面
            _loadList.Add("AnimalrunMediator");//游戏主界面mediator
        }

        /// <summary>
        /// 初始化相关的回调函数
        /// </summary>
        public void InitLoadCallBack()
        {
            //MediatorEvent
            var mediator = GameFacade.Instance.RetrieveMediator("AnimalrunMediator") as GAAnimalrunMediator;
            // The same LoadFinish handler serves both mediators; it gets the reporting mediator as
            // its argument.
            mediator.loadFinishWithMediator += LoadFinish;

            //宝箱
            var mediator1 = GameFacade.Instance.RetrieveMediator("LuckBoxMediator") as GALuckBoxMediator;
            mediator1.loadFinishWithMediator += LoadFinish;
        }

        /// <summary>
        /// Each mediator unsubscribes as soon as it reports, so a later reload by that mediator
        /// cannot call this handler twice. For example, if LuckBoxMediator reports first, the list
        /// still holds "AnimalrunMediator" (Count 1) and nothing happens. When AnimalrunMediator
        /// then reports, Count becomes 0 and Func_Init runs.
        /// </summary>
        protected void LoadFinish(GAMediatorBase mediator)
        {
            mediator.loadFinishWithMediator -= LoadFinish;
            _loadList.Remove(mediator.MediatorName);

            // InitAssetsInfo does not add this name. The branch only applies when this handler is
            // subscribed to that mediator; it sets the mediator's render queue and then sends its
            // hide notification.
            if (mediator.MediatorName.Equals("WheelToSignUpMediator"))
            {
                GAWheelToSignUpMediator wheelToSignUpMediator = Facade.RetrieveMediator(mediator.MediatorName) as GAWheelToSignUpMediator;
                wheelToSignUpMediator.Func_SetRenderQueue();
                SendNotification(mediator.MediatorName + "Hide");
            }

            // Reached once per load, when the last remaining name is removed.
            if (_loadList.Count == 0)
            {
                this.Func_Init();
            }
        }

        /// <summary>
        /// 预加载相关资源
        /// </summary>
        public void LoadAssets()
        {
            //清理左下角网络监测文本
            XDataMessage.click_site_down();

            //宝箱预加载
            SendNotification("LuckBoxMediatorload");

            //动物快跑预加载
            SendNotification("AnimalrunMediatorload");
        }

        /// <summary>
        /// 初始化相关 展示界面
        /// </summary>
        public override void Func_Init()
        {
            //场景初始化完成标志
            TableMessageEvent.InitSceneComplete = true;

            //MediatorEvent
            var mediator = GameFacade.Instance.RetrieveMediator("AnimalrunMediator") as GAAnimalrunMediator;
            // Depends on GAAnimalrunMediator having built its view during its load. The scene
            // view's transform is stored on Main for shared use.
            Main.instance.scene = mediator.ViewComponent.Func_SceneView.transform;

            //通知游戏资源全部加载完毕
            SendNotification("resourceloadcoplete");

            //设置宝箱按钮显示和队列
            SendNotification("LuckBoxMediatorset luckbox button renderQ", 500);

            //进入游戏房间需要展示
            SendNotification("LuckBoxMediatorshow");
            // Sent after the show notification. The mask key unlocked next matches the one locked
            // in Func_Load, which ends the loading block.
            SendNotification("LuckBoxMediatorinit set");

            //mask
            GAUIMask.InstanceVar.Func_UnLock("AnimalrunMediatorload");
        }

        /// <summary>
        /// The empty overrides in this class leave those events unhandled for this game.
        /// </summary>
        public override void Func_Win()
        {
        }

        /// <summary>
        /// 结束相关 
        /// 重置初始化相关数据
        /// </summary>
        public override void Func_End()
        {
            //重新开始游戏
            SendNotification("AnimalrunMediatorrestart");
        }

        /// <summary>
        /// 初始化相关资源名称
        /// </summary>
        public override void Func_InitLoadList()
        {
        }

        /// <summary>
        /// 处理E命令
        /// 收到开奖结果的命令 本地表演开始
        ///E开奖结果,动物快跑表演动物,动物快跑结果动物
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_CardShape(string cmd)
        {
            // Set before the start notification so that Func_Restitution drops reconnection data
            // while the result animation plays. Func_ButtonExit and Func_BackLoginUnLoad clear it.
            GAAnimalRunProxy.isGameAnimationPlay = true;
            // The result is added to the history first. The whole cmd is then forwarded unchanged,
            // unlike Func_DealCards, which strips the first character.
            TableWin.AddGameReco(cmd);
            GameFacade.Instance.SendNotification("AnimalrunMediatorstart", cmd);

            // Asks the game client for luck wheel data after every result.
            RenvoVio.BaseCom.GameClient.GetLuckWheel();
        }

        /// <summary>
        /// 处理S命令
        /// 收到本局结束的命令 以及返回的大赢家数据
        /// </summary>
        /// <param name="str"></param>
        public override void Func_Settlement(string str)
        {
        }

        /// <summary>
        /// 为了处理重连逻辑
        /// 有可能出现数据未赋值,
        /// 需再次调用init data
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            //_O_(断线重连创建房间)
            GameClient.start_get_continueTable();
            // INIT_DATA makes the mediator call its view's Func_InitSetData. While the mediator is
            // still waiting, the notification is queued instead.
            SendNotification("AnimalrunMediatorinit data");
        }

        /// <summary>
        /// 断网命令
        /// </summary>
        public override void Func_WaitPeople()
        {
        }


        /// <summary>
        /// 处理D命令
        /// 收到发牌命令
        /// D5_9_10,11, 5, 8, 9
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_DealCards(string cmd)
        {
            // Substring(1) drops the command letter, so "D5_9_10,11, 5, 8, 9" becomes "5_9_10,11,
            // 5, 8, 9", which reaches the view's Func_StartBet through INIT. An empty cmd makes
            // Substring(1) throw ArgumentOutOfRangeException.
            SendNotification("AnimalrunMediatorinit", cmd.Substring(1));
        }

        /// <summary>
        /// 处理U命令
        /// 更新玩家手牌 场面牌相关命令
        ///U区域_新加牌
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_UpdateCards(string cmd)
        {
        }

        /// <summary>
        /// 处理A命令
        /// 收到结算类型命令
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_CardEvent(string cmd)
        {
        }

        /// <summary>
        /// C命令 已投注
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_PlayCard(string cmd)
        {
            // Split always returns at least one element, so info[0] exists. More than one
            // comma-separated part means the bet was accepted; a single part is a code.
            string[] info = cmd.Split(',');

            //单次下注增加钱满足
            if (info.Length > 1)
            {
                Debug.Log("投注成功查看是否V命令即可");
            }

            else
            {
                int red = 0;
                // Only "1" to "5" are mapped to the matching integer. For example, "3" gives red =
                // 3. Anything else, such as "0" or "", leaves red at 0, and the tip notification
                // is still sent with 0.
                switch (info[0])
                {
                    case "1":
                        red=1;
                        break;
                    case "2":
                        red = 2;
                        break;
                    case "3":
                        red = 3;
                        break;
                    case "4":
                        red = 4;
                        break;
                    case "5":
                        red = 5;
                        break;
                    default:
                        break;
                }
                //提示金额不足
                SendNotification("AnimalrunMediatorshow tips",red);
            }
        }

        /// <summary>
        /// 处理G命令
        /// 收到每手牌的信息
        /// G玩家_类型*对子等级*筹码数量*真实牌信息1*真实牌信息2
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_GetCard(string cmd)
        {
        }

        /// <summary>
        /// 自动处理
        /// </summary>
        /// <param name="msg"></param>
        public override void Func_AutoPlayState(string msg)
        {
        }

        /// <summary>
        /// 处理R命令-蓝实框
        /// 收到重连信息的命令
        /// R我的区域投注数_对手1投注数_对手2投注数_对手3投注数_己方牌1_对手1各自牌
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_Restitution(string cmd)
        {
      
            //游戏动画演示中，重连消息，等待游戏动画演示完毕再开始
            if (GAAnimalRunProxy.isGameAnimationPlay)
            {
                // A reconnection snapshot that arrives during the animation is dropped, not
                // queued, and nothing here replays it afterwards.
                Debug.Log("动物快跑动画中不重新开始");
                return;
            }

            // Forwarded unchanged to the same INIT handler that Func_DealCards feeds with a
            // stripped string.
            SendNotification("AnimalrunMediatorinit", cmd);
        }

        /// <summary>
        /// 退出游戏大厅
        /// </summary>
        public override void Func_BackLobby()
        {
            SendNotification("destorygamereresource");
        }

        /// <summary>
        /// 返回登录界面并销毁资源
        /// 重置数据
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            // The game proxy's waiting state is reset before the game's own state.
            GAGameProxy proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            proxy.IsWaiting = false;

            // These static flags outlive the session. Clearing the animation flag stops the next
            // table from ignoring its first reconnection data.
            GAAnimalRunProxy.isGameAnimationPlay = false;
            GAAnimalRunProxy.isGameWin = false;
            GAAnimalRunProxy.bIsShowTip = false;
            //清理相关数据
            XDataMessage.m_GameClient.LogoutGameRoom();

            // DESTROY makes GAAnimalrunMediator destroy its view and set ViewComponent to null.
            SendNotification("AnimalrunMediatordestroy");
            SendNotification("LuckBoxMediatordestroy");

            //解锁
            GAUIMask.InstanceVar.Func_UnLock("AnimalrunMediatordestroy");
            // Undoes the screen-keep from Func_Load; the scene-ready flag below likewise undoes
            // Func_Init.
            Main.instance.ForceKeepScreen = false;

            //场景初始化完成标志
            TableMessageEvent.InitSceneComplete = false;

        }

        /// <summary>
        /// 主动退出游戏
        /// </summary>
        public override void Func_SendExitGame()
        {
            // Any exception from the exit call is caught and logged, so this method returns
            // normally even when the network is down.
            try
            {
                TableWin.click_exit_game();
            }
            catch (System.Exception)
            {
                Debug.Log("断网调用异常click_exit_game");
            }
        }

        public override void Func_ExitGameTable()
        {
        }


        public override void Func_RecoveryGame()
        {
        }

        public override void Func_CleatTable()
        {
        }



        /// <summary>
        /// 进入桌子
        /// </summary>
        /// <param name="tableid"></param>
        /// <param name="err_code"></param>
        /// <param name="err_msg"></param>
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
           
        }

        /// <summary>
        /// 网络延迟状态提示
        /// 0 延迟超出5秒 1延迟超出10秒 2等待时间长
        /// </summary>
        /// <param name="state"></param>
        public override void Func_NetWorkDelayNotify(string state)
        {
            // Only "1" shows an alert; "0", "2" and any other value are ignored.
            switch (state)
            {
                case "1":
                    {
                        var info = new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2, MsgType.Nomal);
                        GameFacade.Instance.SendNotification("deal auto tween alert", info);
                    }
                    break;
            }
        }

        /// <summary>
        /// 重新链接状态
        /// 0表示正在连接 1表示断开后重连
        /// </summary>
        /// <param name="state"></param>
        public override void Func_ReConnectCallBack(int state)
        {
        }

        /// <summary>
        /// 宝箱回调设置
        /// </summary>
        public override void Func_LuckBoxCallBack()
        {

        }

        public override void Func_LuckBoxCrabCallBack(int count)
        {

        }

        /// <summary>
        /// Sets the luck box award call back.
        /// 彩金大奖
        /// </summary>
        public override void Func_LuckBoxAwardCallBack()
        {

        }

        /// <summary>
        /// Sets the interesting translate event.
        /// nick_name 为玩家名字
        /// </summary>
        /// <param name="id">Identifier.</param>
        public override void Func_InterestingTranslate(string id)
        {

        }

        /// <summary>
        /// 处理后台玩法命令
        /// </summary>
        public override void Func_InterestingPlay(string msg)
        {

        }

        /// <summary>
        /// 断线处理
        /// </summary>
        public override void Func_DisConnect()
        {
            // The loading panel and the mask both use the key "newwork", so releasing them needs
            // that same key.
            GAUILoading.InstanceVar.Func_Show("newwork");
            GAUIMask.InstanceVar.Func_Lock("newwork", 99);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230003"));
        }

        /// <summary>
        /// 房间时间跑完(上局结束消息结算完毕)
        /// </summary>
        public override void Func_GameEnd(List<string> list)
        {

        }

        /// <summary>
        /// H命令
        /// </summary>
        /// <returns>The commands.</returns>
        /// <param name="cmd">Force.</param>
        public override void Func_DealCommandsH(string cmd)
        {

        }

        /// <summary>
        /// I命令  
        /// 庄家申请成功信息广播 庄家列表推送
        /// DI玩家qq昵称,玩家qq号码
        /// </summary>
        /// <returns>The commands.</returns>
        /// <param name="cmd">Force.</param>
        public override void Func_DealCommandsI(string cmd)
        {


        }

        /// <summary>
        /// Y命令  
        /// 庄家取消申请成功信息广播 通知玩家取消信息
        /// Y玩家成功取消申请
        /// </summary>
        /// <returns>The commands.</returns>
        /// <param name="cmd">Force.</param>
        public override void Func_DealCommandsY(string cmd)
        {

        }

        /// <summary>
        /// P命令 
        /// 更新庄家列表 
        /// .P玩家ID_坐庄时间
        /// </summary>
        /// <returns>The commands.</returns>
        /// <param name="cmd">Force.</param>
        public override void Func_DealCommandsP(string cmd)
        {

        }

        /// <summary>
        /// 回放
        /// </summary>
        /// <returns>The game at end.</returns>
        /// <param name="arrayList">Array list.</param>
        public override void Func_RecoveryGameAtEnd(System.Collections.ArrayList arrayList)
        {

        }

        /// <summary>
        /// 桌子运行时间
        /// </summary>
        /// <returns>The play time.</returns>
        /// <param name="time">Time.</param>
        public override void Func_UpdatePlayTime(float time)
        {

        }

        /// <summary>
        /// 显示空桌子、游戏未开始
        /// </summary>
        public override void Func_ShowEmptyDesk()
        {

        }
    }
}
