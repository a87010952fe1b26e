/*
 * Two media modes; Manual is value zero, so an unset value means Manual.
 */
namespace FarseerPhysics
{
    public enum MediaMode
    {
        Manual,
        Auto
    }
}
