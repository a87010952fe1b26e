/*
 * Builds the game, runs its loop until it exits, then disposes it.
 */
namespace FarseerPhysics.SamplesFramework
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (MinerWarfareGame game = new MinerWarfareGame())
            {
                game.Run();
            }
        }
    }
}
