/*
 * Declares a lobby procedure that adds nothing to GAClientProcedure beyond an empty public
 * constructor.
 */
using System;
using XLua;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using RenvoVio.JZGame;
using PelleVex;

namespace PelleVex
{
    [Serializable]
    [Hotfix]
    public class GAProcedureLobby: GAClientProcedure
    {
        public GAProcedureLobby()
        {
        }
    }

}
