/*
 * Lists special ammunition behaviours; None is value zero, so it is the default.
 */
namespace FarseerPhysics
{
    public enum AmmoSpecial
    {
        None,
        Mining,
        DumDum,
        Ghost,
        Bouncing,
        Sticky,
        Generator
    }
}
