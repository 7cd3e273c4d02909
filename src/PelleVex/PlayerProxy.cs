using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// Holds the signed-in player (MyInfo) and the temporary user id of a password reset.
    /// </summary>
    public class PlayerProxy : Proxy
    {
        public new const string NAME = "PlayerProxy";

        private Player _myInfo = new Player();

        /// <summary>User id the server hands out while a forgotten password is reset by phone.</summary>
        public string tempUserId = string.Empty;

        public PlayerProxy() : base(NAME)
        {
        }

        public Player MyInfo
        {
            get { return _myInfo; }
        }
    }
}
