/*
 * Keeps a stack of screens with the last one added on top. Update reads input once, then walks a
 * copy of the stack from top to bottom. It tells each screen whether a screen above it already
 * took the input or covers it. Draw paints from the bottom up, so upper screens cover lower ones.
 * AddScreen loads a screen's content before the screen joins the stack, and RemoveScreen unloads
 * it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Keeps the stack of screens: updates them from the top down, gives the input to the topmost
    /// active one and draws them from the bottom up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        private List<GameScreen> _screens = new List<GameScreen>();
        /// <summary>
        /// Refilled on each Update, so screens can add or remove screens during their own update
        /// without disturbing the walk.
        /// </summary>
        private List<GameScreen> _screensToUpdate = new List<GameScreen>();
        private InputHelper _input = new InputHelper();

        public ContentManager Content { get; private set; }
        public SpriteBatch SpriteBatch { get; private set; }

        public ScreenManager(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            Content = Game.Content;
            SpriteBatch = new SpriteBatch(GraphicsDevice);
        }

        public override void Update(GameTime gameTime)
        {
            _input.Update();

            _screensToUpdate.Clear();
            // A screen added during this pass is not in the copy, so it first updates on the next
            // frame.
            _screensToUpdate.AddRange(_screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            // The top screen is the last in the list.
            while (_screensToUpdate.Count > 0)
            {
                GameScreen screen = _screensToUpdate[_screensToUpdate.Count - 1];
                _screensToUpdate.RemoveAt(_screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // Only the topmost screen that is transitioning on or active gets input, and
                    // every screen below it is told another screen has focus.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(_input, gameTime);
                        otherScreenHasFocus = true;
                    }
                    // A popup leaves this flag false, so the screens under it are not told they
                    // are covered.
                    if (!screen.IsPopup)
                    {
                        coveredByOtherScreen = true;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // The array copy keeps the loop valid even if a screen's Draw changes the stack.
            foreach (GameScreen screen in _screens.ToArray())
            {
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }
        }

        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            screen.IsExiting = false;
            screen.LoadContent();
            _screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            screen.UnloadContent();
            _screens.Remove(screen);
            // Without this, a screen removed by one above it would still be updated later in the
            // same pass.
            _screensToUpdate.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            return _screens.ToArray();
        }
    }
}
