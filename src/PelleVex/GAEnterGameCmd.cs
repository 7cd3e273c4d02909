/*
 * A command whose Execute has no statements, so its notification changes nothing.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
using RenvoVio.BaseCom;
using Mahjong;
namespace PelleVex
{
    public class GAEnterGameCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
        }
    }
}
