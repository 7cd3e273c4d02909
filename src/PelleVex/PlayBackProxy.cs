using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// State of a record's playback: the record and its video code, the step shown and the
    /// number of steps, and a video code handed in from outside (the clipboard, another app)
    /// that is to be played once the hall is up.
    /// </summary>
    public class PlayBackProxy : Proxy
    {
        public new const string NAME = "PlayBackProxy";

        /// <summary>Video code given from outside the game; empty when none.</summary>
        public string extern_video_code = string.Empty;

        /// <summary>Set while a restart was asked for by an outside playback request.</summary>
        public bool isReveiceEnterPlayBack;

        /// <summary>The playback's first-time guide is shown.</summary>
        public bool IsPlayBackGuide;

        public int iRecordID;

        public string video_code = string.Empty;

        public int curStepIndex;

        public int totalStep;

        public PlayBackProxy() : base(NAME)
        {
        }
    }
}
