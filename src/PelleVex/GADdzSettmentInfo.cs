namespace PelleVex
{
    /// <summary>The spring (春天) code of a Dou Di Zhu settlement and the whole score array.</summary>
    public class GADdzSettmentInfo
    {
        /// <summary>1 spring, 2 counter-spring (反春天).</summary>
        public int multiple;
        public string[] score;

        public GADdzSettmentInfo(int multiple, string[] score)
        {
            this.multiple = multiple;
            this.score = score;
        }
    }
}
