/*
 * Opens the store. The body is read as a number whose last digit is the store type and whose other
 * digits go to the store proxy. If type 1 is asked for while RechargeItemList.can_cz_diamond is
 * false, an alert is shown instead. Otherwise the proxy opens the store and calls CallBacK, which
 * either shows the store mediator or refreshes its list.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;


    public class GAOpenStoreCmd : SimpleCommand
    {
        private int _type;

        public override void Execute(INotification notification)
        {
            GAStoreProxy facadeStoreProxy = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            // Body 251 gives type 1 and value 25; a null body becomes -10, giving type 0 and value
            // -1; a one-digit body leaves an empty string, and int.Parse throws.
            String str1 = (notification.Body ?? -10).ToString();
            this._type = int.Parse(str1.Substring(str1.Length - 1, 1));
            int num2 = int.Parse(str1.Remove(str1.Length - 1, 1));
            if ((this._type == 1) && !RechargeItemList.can_cz_diamond)
            {
                this.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("310009"), GATextManager.Instance.GetByID("310010"), GATextManager.Instance.GetByID("310011")));
            }
            else
            {
                facadeStoreProxy.OPenStore(num2, new Action<int>(this.CallBacK));
            }
        }

        private void CallBacK(int type)
        {
            // The proxy's int is overwritten with the type parsed in Execute, so that value is
            // what reaches the mediator.
            type = this._type;
            GAStoreMediator mediator = Facade.RetrieveMediator("StoreMediator") as GAStoreMediator;
            // When isNull is set, the store is shown with the type; otherwise the existing
            // mediator only gets the list refresh.
            if (mediator.isNull)
            {
                this.SendNotification("StoreMediatorshow", type);
            }
            else
            {
                this.SendNotification("StoreMediatorcz_netlist", type);
            }
        }
    }
}
