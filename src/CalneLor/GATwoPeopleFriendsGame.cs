/*
 * GATwoPeopleFriendsGame adds nothing; behaviour comes entirely from GATwoPeopleFriendsGameBase.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PelleVex;

namespace CalneLor
{
    public class GATwoPeopleFriendsGame : GATwoPeopleFriendsGameBase
    {
    }
}
