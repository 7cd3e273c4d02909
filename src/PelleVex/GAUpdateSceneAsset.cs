namespace PelleVex
{
    /// <summary>A table scene to bring up to date: its URL is relative to the resource path.</summary>
    public class GAUpdateSceneAsset : GAUpdateAsset
    {
        public GAUpdateSceneAsset(int id, string url, int version, string name, int size)
            : base(id, GAEntry.getpath + url, version, name, size)
        {
        }
    }
}
