using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Lies under every other screen and draws the menu picture where none covers it.
    /// </summary>
    public class BackgroundScreen : GameScreen
    {
        private Texture2D _background;

        public override void LoadContent()
        {
            _background = ScreenManager.Content.Load<Texture2D>("Graphics\\HUD\\menu");
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(_background, Vector2.Zero, Color.White);
            ScreenManager.SpriteBatch.End();
        }
    }
}
