namespace PelleVex
{
    /// <summary>The last position the device's location service gave (degrees).</summary>
    public class Locations
    {
        public double LatitudeVar;
        public double LongitudeVar;
    }
}
