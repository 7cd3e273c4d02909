/*
 * Fetches the mall proxy by name and has it initialise the mall. The body is ignored, and the
 * proxy is only held in a field.
 */
namespace PelleVex
{
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    
    public class GAOpenGiftCmd : SimpleCommand
    {
        private GAMallProxy proxy;

        public override void Execute(INotification notification)
        {
            this.proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            this.proxy.InitMall();
        }
    }
}
