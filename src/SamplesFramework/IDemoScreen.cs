/*
 * Contract for a demo screen: implementers return its title and details as strings.
 */
namespace FarseerPhysics.SamplesFramework
{
    public interface IDemoScreen
    {
        string GetTitle();
        string GetDetails();
    }
}
