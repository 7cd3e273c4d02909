using System;

namespace PelleVex
{
    /// <summary>A resource that is downloaded once and then built (a screen, a sound, a texture, a scene).</summary>
    public interface IDownloadableResources
    {
        bool isDone { get; }

        float progress { get; }

        void StartDownload(Action<string> finish);
    }
}
