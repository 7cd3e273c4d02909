/*
 * Bridges the settlement view to PureMVC notifications. Func_Init builds the view from the
 * DdzSettlement UI asset, wires its load-finish and click events, and leaves it hidden.
 * HandleNotification maps each of the eight notification names declared here onto a view call, and
 * queues anything that arrives while the mediator is waiting. Clicks on desk-background objects
 * come back through Func_Function and are forwarded to the hand-poker mediator as a notification.
 * OnRemove unhooks the same two view events before the base teardown runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using PelleVex;
using RenvoVio.BaseCom;
using PureMVC;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace VelneRel
{
    public class GADdzSettlementMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME. Every other notification name here is this string plus a suffix,
        /// and DESTROY removes the mediator from the facade by this same string.
        /// </summary>
        public new const string NAME = "DdzSettlementMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";
        public const string CLOSESETTLEMENT = NAME + "closesettlement";

        public const string SHOWSETTLEMENTSCORE = NAME + "showsettlementscore";

        public const string SELETBACKGROUND = NAME + "seletbackground";


        public GADdzSettlementMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            Func_InitViewComponent();
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.functionVar += new Action<string>(Func_Function);

            Func_InitExtend();
            base.Func_Init();
            // Func_Init always ends with the view hidden, so the view appears only after a later
            // SHOW notification.
            ViewComponent.Func_Show(false);
        }

        public override void Func_InitViewComponent()
        {
            ViewComponent = new GADdzSettlementView(GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzSettlement));
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            // Removing a newly created delegate still detaches the handler, because C# delegate
            // equality compares the target and the method.
            ViewComponent.functionVar -= new Action<string>(Func_Function);
            Func_OnRemoveExtend();
            base.OnRemove();
        }

        /// <summary>
        /// Receives the clicked object's name from the view's functionVar event. The five names
        /// match _deskBgVar entries 0 to 4. Any other name is ignored, including the sixth entry
        /// "fivepeople".
        /// </summary>
        void Func_Function(string name)
        {
            switch (name)
            {
                case "xinshoubg":
                case "chujibg":
                case "zhongjibg":
                case "gaojibg":
                case "champinshigamebg":
                    SendNotification("DdzHandPokerMediatorrestmypokerposition");
                    break;
                default:
                    break;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>();
            list.Add(SHOW); //显示
            list.Add(LOAD); //初始化
            list.Add(CLOSE);//关闭
            list.Add(HIDE); //隐藏
            list.Add(DESTROY);//摧毁
            list.Add(SHOWSETTLEMENTSCORE);
            list.Add(SELETBACKGROUND);
            list.Add(CLOSESETTLEMENT);



            // PureMVC subscribes to the list that the extension hook returns, not to this local
            // list, so the hook can add names or drop them.
            return Func_ListNotificationInterestsExtend(list);
        }

        /// <summary>
        /// 消息提醒
        /// </summary>
        /// <param name="notification"></param>
        public override void HandleNotification(INotification notification)
        {
            //将等待状态下的消息加入到队列暂停
            if (waiting)
            {
                // A LOAD received while waiting triggers initialisation, but that notification is
                // still queued along with all the others.
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    ViewComponent.Func_Show(false);
                    break;
                case SHOW:     //显示
                    ViewComponent.Func_Show(true);
                    break;
                case CLOSE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
                case HIDE:     //隐藏
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
                case DESTROY:  //摧毁
                    if (ViewComponent != null)
                    {
                        // The view is destroyed before the mediator is removed by NAME. Setting
                        // the view to null makes later CLOSE, HIDE, SELETBACKGROUND and
                        // CLOSESETTLEMENT notifications skip their view calls.
                        ViewComponent.Func_Destroy();
                        Facade.RemoveMediator(NAME);
                        ViewComponent = null;
                    }
                    break;
                case SHOWSETTLEMENTSCORE:
                    // The body is cast straight to string[]; Func_ShowSettleMent describes the
                    // layout it expects.
                    string[] chengji = (string[])notification.Body;
                    ViewComponent.Func_ShowSettleMent(chengji);
                    break;
                case SELETBACKGROUND:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SeltDeskBg();
                    }
                    break;
                case CLOSESETTLEMENT:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Closesettlement();
                    }
                    break;
            }
        }

        /// <summary>
        /// Casts the base m_viewComponent. The DESTROY case sets it to null through this setter.
        /// </summary>
        public GADdzSettlementView ViewComponent
        {
            get { return (GADdzSettlementView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
    }
}
