/*
 * Names the four compass hemispheres, with Unknown as the default zero value.
 */
namespace Cydania.Gps
{
    public enum GPSHemisphere
    {
        Unknown,
        North,
        South,
        West,
        East
    }
}
