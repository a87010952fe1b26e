using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
    public abstract class GameScreen
    {
        /// <summary>
        /// Cycles from 0 up to 1 and wraps, advancing about 1/300 per Update, so one cycle takes
        /// about 300 updates.
        /// </summary>
        protected float x_wave = 0;
        #region Properties


        /// <summary>
        /// Normally when one screen is brought up over the top of another,
        /// the first screen will transition off to make room for the new
        /// one. This property indicates whether the screen is only a small
        /// popup, in which case screens underneath it do not need to bother
        /// transitioning off.
        /// </summary>
        public bool IsPopup { get; protected set; }

        /// <summary>
        /// Indicates how long the screen takes to
        /// transition on when it is activated.
        /// </summary>
        public TimeSpan TransitionOnTime { get; protected set; }

        /// <summary>
        /// Indicates how long the screen takes to
        /// transition off when it is deactivated.
        /// </summary>
        public TimeSpan TransitionOffTime { get; protected set; }

        /// <summary>
        /// Gets the current position of the screen transition, ranging
        /// from zero (fully active, no transition) to one (transitioned
        /// fully off to nothing).
        /// </summary>
        public float TransitionPosition { get; protected set; }

        /// <summary>
        /// Gets the current alpha of the screen transition, ranging
        /// from 1 (fully active, no transition) to 0 (transitioned
        /// fully off to nothing).
        /// </summary>
        public float TransitionAlpha { get { return 1f - TransitionPosition; } }

        /// <summary>
        /// Gets the current screen transition state.
        /// </summary>
        public ScreenState ScreenState { get; protected set; }

        /// <summary>
        /// There are two possible reasons why a screen might be transitioning
        /// off. It could be temporarily going away to make room for another
        /// screen that is on top of it, or it could be going away for good.
        /// This property indicates whether the screen is exiting for real:
        /// if set, the screen will automatically remove itself as soon as the
        /// transition finishes.
        /// </summary>
        public bool IsExiting { get; protected internal set; }

        /// <summary>
        /// Checks whether this screen is active and can respond to user input.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // TransitionOn counts as active, so input is accepted while the screen is still
                // fading in.
                return !_otherScreenHasFocus &&
                       (ScreenState == ScreenState.TransitionOn ||
                        ScreenState == ScreenState.Active);
            }
        }

        /// <summary>
        /// Gets the manager that this screen belongs to.
        /// </summary>
        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// Semi-transparent black, alpha 148 of 255, used for text shadows.
        /// </summary>
        private static Color shadow_color = new Color(0, 0, 0, 148);
        private bool _otherScreenHasFocus;
        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameScreen()
        {
            // New screens start fully off (position 1) and fade in. With the zero default times,
            // the first Update completes the fade.
            ScreenState = ScreenState.TransitionOn;
            TransitionPosition = 1;
            TransitionOffTime = TimeSpan.Zero;
            TransitionOnTime = TimeSpan.Zero;
        }


        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public virtual void LoadContent() { }


        /// <summary>
        /// Unload content for the screen.
        /// </summary>
        public virtual void UnloadContent() { }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Allows the screen to run logic, such as updating the transition position.
        /// Unlike HandleInput, this method is called regardless of whether the screen
        /// is active, hidden, or in the middle of a transition.
        /// </summary>
        public virtual void Update(GameTime gameTime,
                                   bool otherScreenHasFocus,
                                   bool coveredByOtherScreen)
        {
            // Advances per Update call, not per elapsed time, so the wave speed follows the update
            // rate.
            x_wave = (x_wave + 0.0033333334f) % 1;
            
            // Stored for IsActive, which is read outside Update.
            _otherScreenHasFocus = otherScreenHasFocus;
            if (IsExiting)
            {
                // If the screen is going away to die, it should transition off.
                ScreenState = ScreenState.TransitionOff;
                // The state is set to TransitionOff first. The screen is removed on the same
                // Update in which the position reaches 1.
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    // When the transition finishes, remove the screen.
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                // If the screen is covered by another, it should transition off.
                if (UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    // Still busy transitioning.
                    ScreenState = ScreenState.TransitionOff;
                }
                else
                {
                    // Transition finished!
                    ScreenState = ScreenState.Hidden;
                }
            }
            else
            {
                // Otherwise the screen should transition on and become active.
                if (UpdateTransition(gameTime, TransitionOnTime, -1))
                {
                    // Still busy transitioning.
                    ScreenState = ScreenState.TransitionOn;
                }
                else
                {
                    // Transition finished!
                    ScreenState = ScreenState.Active;
                }
            }
        }


        /// <summary>
        /// Helper for updating the screen transition position.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime,
                                      TimeSpan time,
                                      int direction)
        {
            // How much should we move by?
            float transitionDelta;
            // A zero duration moves the full range in one step, so the transition ends on this
            // call.
            if (time == TimeSpan.Zero)
            {
                transitionDelta = 1;
            }
            else
            {
                // Fraction of the transition covered this frame. Example: a 16.67 ms frame with a
                // 500 ms transition gives about 0.033, so roughly 30 updates.
                transitionDelta = (float)
                      (gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            }
            // Update the transition position.
            TransitionPosition += transitionDelta * direction;

            // Did we reach the end of the transition?
            if ((direction < 0) && (TransitionPosition <= 0) ||
                (direction > 0) && (TransitionPosition >= 1))
            {
                // Removes the overshoot from the last step so TransitionAlpha stays within [0, 1].
                TransitionPosition = MathHelper.Clamp(TransitionPosition, 0, 1);
                return false;
            }

            // Otherwise we are still busy transitioning.
            return true;
        }

        /// <summary>
        /// Allows the screen to handle user input. Unlike Update, this method
        /// is only called when the screen is active, and not when some other
        /// screen has taken the focus.
        /// </summary>
        public virtual void HandleInput(InputHelper input, GameTime gameTime) { }

        /// <summary>
        /// This is called when the screen should draw itself.
        /// </summary>
        public virtual void Draw(GameTime gameTime) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Tells the screen to go away. Unlike ScreenManager.RemoveScreen, which
        /// instantly kills the screen, this method respects the transition timings
        /// and will give the screen a chance to gradually transition off.
        /// </summary>
        public void ExitScreen()
        {
            // With no off-time, the screen is removed at once and never enters the exiting path in
            // Update.
            if (TransitionOffTime == TimeSpan.Zero)
            {
                // If the screen has a zero transition time, remove it immediately.
                ScreenManager.RemoveScreen(this);
            }
            else
            {
                // Otherwise flag that it should transition off and then exit.
                IsExiting = true;
            }
        }

        #endregion

        protected void draw_string(string p, Vector2 vector2, float scale)
        {
            // Defaults to white text.
            draw_string(p, vector2, scale, Color.White);
        }
        protected void draw_string(string p, Vector2 vector2, float scale, Color c)
        {
            // Defaults to a shadow 4 units away before scaling.
            draw_string(p, vector2, scale, c, 4);
        }
		protected void draw_string(string p, Vector2 vector2, float scale, Color c, int shadow_distance)
        {
            // A centred origin makes vector2 the middle of the text.
            var origin = FarseerPhysics.Globals.font.MeasureString(p) / 2.0f;

            // A zero or negative distance draws no shadow.
            if (shadow_distance > 0)
            {
				// The shadow offset grows with scale: distance 4 at scale 2 moves it 8 pixels
				// right and down. It is drawn first at the same depth, 0.2, so it sits under the
				// text when the batch keeps draw order.
				ScreenManager.SpriteBatch.DrawString(Globals.font, p, vector2 + Vector2.One * shadow_distance * scale, shadow_color, 0, origin, scale, SpriteEffects.None, 0.2f);
            }
			ScreenManager.SpriteBatch.DrawString(Globals.font, p, vector2, c, 0f, origin, scale, SpriteEffects.None, 0.2f);
        }
    }
}
