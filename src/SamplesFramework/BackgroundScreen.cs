using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Lies under every other screen and draws the menu picture.
    /// </summary>
    public class BackgroundScreen : GameScreen
    {
        private Texture2D _background;

        public override void LoadContent()
        {
            _background = ScreenManager.Content.Load<Texture2D>("Graphics\\HUD\\menu");
        }

        /// <summary>
        /// Never covered, so it stays drawn beneath whatever screen is on top.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(_background, Vector2.Zero, Color.White);
            ScreenManager.SpriteBatch.End();
        }
    }
}
