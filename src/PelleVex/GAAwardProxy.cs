/*
 * Registers under AwardProxy and exposes a public award item list that it never fills itself.
 */
using RenvoVio.BaseCom;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace PelleVex
{
    public class GAAwardProxy : Proxy
    {
        public List<RenvoVio.BaseCom.AwardItem> awardList;
        public GAAwardProxy() : base(NAME)
        {
        }
        public const string NAME = "AwardProxy";
    }
}
