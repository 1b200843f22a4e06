/*
 * Location figures as doubles; unset fields read as 0, so an empty GeoInfo looks like a real point
 * at 0,0.
 */
namespace ValreLin.MessageObjects
{
    internal class GeoInfo
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double HorizontalAccuracy { get; set; }
        public double VerticalAccuracy { get; set; }
    }
}
