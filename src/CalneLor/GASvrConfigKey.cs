namespace CalneLor
{
    /// <summary>Keys of the server config entries (GAAssetsManager.SvrConfig).</summary>
    public static class GASvrConfigKey
    {
        /// <summary>Download link of the app, shown as a QR code on shared pictures.</summary>
        public const uint dl_app_link = 100100025u;
    }
}
