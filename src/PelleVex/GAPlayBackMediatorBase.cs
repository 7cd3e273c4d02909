using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// Base of the hand playback mediators: NAME + "destroy" closes the playback screen, loaded or
    /// not; until it has loaded only NAME + "load" counts, building it (Func_Init) and waiting to be
    /// handled once it has loaded; after that the subclass handles each notification.
    /// </summary>
    public abstract class GAPlayBackMediatorBase : GAMediatorBase
    {
        private readonly string loadName;
        private readonly string destroyName;

        protected GAPlayBackMediatorBase(string name) : base(name)
        {
            loadName = name + "load";
            destroyName = name + "destroy";
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == destroyName)
            {
                Func_Close();
                return;
            }
            if (waiting)
            {
                if (notification.Name == loadName)
                {
                    Func_Init();
                    Func_Enqueue(notification);
                }
                return;
            }
            Func_Handle(notification);
        }

        /// <summary>A notification once the screen has loaded.</summary>
        protected abstract void Func_Handle(INotification notification);

        /// <summary>Stops and destroys the screen, if there is one.</summary>
        protected abstract void Func_Close();
    }
}
