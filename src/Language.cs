/*
 * Names two languages; English is value zero, so it is the default.
 */
namespace FarseerPhysics
{
    public enum Language
    {
        English,
        German
    }
}
