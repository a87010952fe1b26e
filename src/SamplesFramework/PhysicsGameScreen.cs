using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// A screen that owns a physics world and steps it once a frame while nothing else has the
    /// focus or covers it, so a pause screen stops it.
    /// </summary>
    public class PhysicsGameScreen : GameScreen
    {
        public World World;
        public Camera2D Camera;
        public bool EnableCameraControl { get; set; }

        public override void LoadContent()
        {
            base.LoadContent();
            World = new World(Vector2.Zero);
            Camera = new Camera2D();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (!coveredByOtherScreen && !otherScreenHasFocus)
            {
                World.Step(1f / 60f);
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
}
