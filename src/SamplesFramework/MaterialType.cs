/*
 * Names five material patterns; Blank is value zero, so it is the default.
 */
namespace FarseerPhysics.SamplesFramework
{
    public enum MaterialType
    {
        Blank,
        Dots,
        Squares,
        Waves,
        Pavement
    }
}
