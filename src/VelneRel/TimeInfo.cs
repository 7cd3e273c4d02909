namespace VelneRel
{
    /// <summary>
    /// Body of "...showtimeclock": the seat, its clock time in seconds (negative hides the clock)
    /// and whether the clock counts down.
    /// </summary>
    public class TimeInfo
    {
        public int Nsite;
        public float DutTime;
        public bool Isactive;

        public TimeInfo(int site, float time, bool active)
        {
            Nsite = site;
            DutTime = time;
            Isactive = active;
        }
    }
}
