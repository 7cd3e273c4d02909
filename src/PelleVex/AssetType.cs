namespace PelleVex
{
    /// <summary>Kind of a downloadable resource; screens are NGUI prefabs.</summary>
    public enum AssetType
    {
        NGUI
    }
}
