/*
 * Provides the base mediator that defers notifications while its view loads. Func_Init locks a
 * mask and shows a loading indicator keyed by MediatorName + "loading", and sets isLoading.
 * Subclasses queue notifications through Func_Enqueue while waiting. When the view calls
 * Func_LoadFinish, the flag is cleared and the queue is replayed in order through
 * SendNotification. The mask and indicator are released when the queue empties, and then the
 * load-finished events fire. GAMediatorLocalBase offers the same extension hooks without the queue
 * or loading state.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAMediatorBase : Mediator
    {
        /// <summary>
        /// 缓存
        /// </summary>
        protected Queue<INotification> notificationQueue;
        /// <summary>
        /// 正在加载
        /// </summary>
        protected bool isLoading;

        public GAMediatorBase(string name) : base(name)
        {
            
        }

        public bool isNull
        {
            get { return m_viewComponent == null; }
        }

        protected bool waiting
        {
            // True until a view exists and its load has finished. Subclasses use it to decide
            // between handling and queueing.
            get { return m_viewComponent == null || isLoading; }
        }


        /// <summary>
        /// loadFinishWithName事件
        /// </summary>
        public event System.Action<string> loadFinishWithName;


        /// <summary>
        /// loadFinishWithMediator事件
        /// </summary>
        public event System.Action<GAMediatorBase> loadFinishWithMediator;


        /// <summary>
        /// 预加载中调用设置回调
        /// </summary>
        public static void Func_SetMediatorCallBack(string mediatorName, System.Action<GAMediatorBase> callback)
        {
            // The named mediator must already be registered.
            GAMediatorBase mediator = GameFacade.Instance.RetrieveMediator(mediatorName) as GAMediatorBase;
            mediator.loadFinishWithMediator += callback;
        }


        /// <summary>
        /// 预加载中调用设置回调
        /// </summary>
        public static void Func_SetMediatorCallBack(string mediatorName, PureMVC.Interfaces.IMediator mediator, System.Action<GAMediatorBase> callback)
        {
            // Registers the given mediator first, then looks it up by name, so mediatorName should
            // be that mediator's name.
            GameFacade.Instance.RegisterMediator(mediator);
            GAMediatorBase curMediator = GameFacade.Instance.RetrieveMediator(mediatorName) as GAMediatorBase;
            curMediator.loadFinishWithMediator += callback;
        }

        /// <summary>
        /// 注册时重置加载状态并创建缓存队列
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            isLoading = false;
            // Registering again starts a new empty queue, discarding anything queued before.
            notificationQueue = new Queue<INotification>();
        }


        /// <summary>
        /// call
        /// </summary>
        private void Func_Call()
        {
            if (notificationQueue.Count != 0)
            {
                // The head is resent before it is removed, and replay recurses until the queue is
                // empty.
                INotification notification = notificationQueue.Peek();//取队列头部元素,但不移除
                Func_Call(notification);
            }
            else
            {
                // Releases the lock and indicator set in Func_Init once nothing is left to replay.
                GAUIMask.InstanceVar.Func_UnLock(MediatorName + "loading");
                GAUILoading.InstanceVar.Func_Hide(MediatorName + "loading");
            }
        }


        /// <summary>
        /// call
        /// </summary>
        private void Func_Call(INotification notification)
        {
            // The replayed notification goes back through the facade to HandleNotification.
            // isLoading is already false by then, so it is handled rather than queued again.
            SendNotification(notification.Name, notification.Body, notification.Type);
            notificationQueue.Dequeue();
            Func_Call();
        }


        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Func_Init()
        {
            GAUIMask.InstanceVar.Func_Lock(MediatorName + "loading", 99);
            GAUILoading.InstanceVar.Func_Show(MediatorName + "loading");
            isLoading = true;
        }


        /// <summary>
        /// 初始化完毕
        /// </summary>
        protected virtual void Func_LoadFinish()
        {
            if ((isLoading))
            {
                // The flag is cleared before replay. Otherwise each replayed notification would be
                // queued again.
                isLoading = false;
                Func_Call();
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock(MediatorName + "loading");
                GAUILoading.InstanceVar.Func_Hide(MediatorName + "loading");
            }

            // The events fire after replay, so listeners see the view with the queued
            // notifications already applied.
            if (loadFinishWithName != null)
            {
                loadFinishWithName(MediatorName);
            }

            if (loadFinishWithMediator != null)
            {
                loadFinishWithMediator(this);
            }
        }


        /// <summary>
        /// 加入加载完毕信息缓存队列
        /// </summary>
        /// <param name="notification">加载完毕信息</param>
        protected void Func_Enqueue(INotification notification)
        {
            if ((isLoading))
            {
                // Skips only the case where the same notification object is the queue's single
                // entry. Other repeats are queued.
                if (((notificationQueue.Count == 1) && (notificationQueue.Peek() == notification)))
                {
                    return;
                }
                else
                {
                    notificationQueue.Enqueue(notification);
                }
            }
        }


        /// <summary>
        /// 初始化mediator需要的viewComponent
        /// </summary>
        public virtual void Func_InitViewComponent()
        {
        }


        /// <summary>
        /// relation
        /// </summary>
        public virtual void Func_InitExtend()
        {
        }


        /// <summary>
        /// OnRemoveExtend
        /// </summary>
        public virtual void Func_OnRemoveExtend()
        {
        }


        /// <summary>
        /// Func_ListNotificationInterestsExtend
        /// </summary>
        public virtual IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            // Returns the list unchanged by default. Overrides can add names.
            return list;
        }
    }

    /// <summary>
    /// Has the same extension hooks as GAMediatorBase, plus a Transform overload, but no loading
    /// state or notification queue.
    /// </summary>
    public class GAMediatorLocalBase : Mediator
    {
        public GAMediatorLocalBase(string name) : base(name)
        {
            
        }

        public virtual void Func_InitViewComponent()
        {
        }

        public virtual void Func_InitViewComponent(UnityEngine.Transform root)
        {
        }

        public virtual void Func_InitExtend()
        {
        }

        public virtual void Func_OnRemoveExtend()
        {
        }

        public virtual IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            return list;
        }
    }
}
