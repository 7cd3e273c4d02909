using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>Registered place of the mall's shop landmarks (exchange points); nothing reads it yet.</summary>
    public class ShopLandMarkProxy : Proxy
    {
        public new const string NAME = "ShopLandMarkProxy";

        public ShopLandMarkProxy() : base(NAME)
        {
        }
    }
}
