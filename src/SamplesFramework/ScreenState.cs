/*
 * Four screen states, two of them transitions; TransitionOn is zero, so it is the default.
 */
namespace FarseerPhysics.SamplesFramework
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
