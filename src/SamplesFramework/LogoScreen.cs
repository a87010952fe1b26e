/*
 * Covers the whole window with black and the window title in capitals, counting its duration down
 * by each frame's elapsed time and exiting once it runs out. Both drawings are scaled by
 * TransitionAlpha, so they follow the screen's half-second transition off.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Shows the game's name over everything for a while, then leaves the screens below.
    /// </summary>
    public class LogoScreen : GameScreen
    {
        private TimeSpan _duration;
        private Texture2D _blank;

        public LogoScreen(TimeSpan duration)
        {
            _duration = duration;
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            _blank = ScreenManager.Content.Load<Texture2D>("Graphics\\mono");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Elapsed time can overshoot zero, hence the <= test; the IsExiting check keeps
            // ExitScreen from being called again while the screen is already leaving.
            _duration -= gameTime.ElapsedGameTime;
            if (_duration <= TimeSpan.Zero && !IsExiting)
                ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(_blank, new Rectangle(0, 0, 1280, 720), Color.Black * TransitionAlpha);
            draw_string(ScreenManager.Game.Window.Title.ToUpperInvariant(), new Vector2(640, 360), 4, Color.Goldenrod * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }
    }
}
