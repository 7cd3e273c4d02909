/*
 * Reads the configured area entry from GAConfigManager into a local when executed.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenSetCityCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string myarea = GAConfigManager.instance.Get(GAConfigManager.ConfigLib.area);
        }
    }
}
