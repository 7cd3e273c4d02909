namespace PelleVex
{
    /// <summary>
    /// A small notice that slides in at the top: its text, how long it stays (seconds) and its
    /// kind (normal, broadcast, game download). IsopenVar tells a manual notice to open or close.
    /// </summary>
    public class GAAlertTweenInfo
    {
        public GAAlertTweenInfo(string msg, float waitDut = 2f, MsgType type = MsgType.Nomal)
        {
            MsgVar = msg;
            WaitDutVar = waitDut;
            MtypeVar = type;
            IsopenVar = true;
        }

        public GAAlertTweenInfo(string msg, bool isOpen)
        {
            MsgVar = msg;
            IsopenVar = isOpen;
            MtypeVar = MsgType.Nomal;
        }

        public string MsgVar { get; set; }

        public float WaitDutVar { get; set; }

        public MsgType MtypeVar { get; set; }

        public bool IsopenVar { get; set; }
    }
}
