/*
 * A main procedure whose own activation does nothing, so the base activation and deactivation run
 * through ddx and ddy, while OnUnActive still defers to the base.
 */
using System;
using XLua;
using UnityEngine.SceneManagement;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using RenvoVio.JZGame;
using PelleVex;


namespace PelleVex
{
    [Serializable]
    [Hotfix]
    public class GAProcedureMain: GAClientProcedure
    {
        public GAProcedureMain()
        {
        }

        /// <summary>
        /// Left empty so activating this procedure skips the base behaviour until ddx is called.
        /// </summary>
        public override void OnActive()
        {
        }

        public override void OnUnActive()
        {
            base.OnUnActive();
        }

        public void ddx()
        {
            base.OnActive();
        }

        public void ddy()
        {
            base.OnUnActive();
        }
    }
}
