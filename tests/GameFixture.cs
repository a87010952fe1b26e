using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using FarseerPhysics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// One real game for all the tests, run a frame at a time on a thread of its own (the one
    /// that holds its GL context). Keys are held by putting them in the keyboard's key list, as
    /// the window's key events do.
    /// </summary>
    public class GameFixture : IDisposable
    {
        private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private static readonly List<Keys> _keys = (List<Keys>)typeof(Keyboard)
            .GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        internal MinerWarfareGame Game;
        /// <summary>
        /// The top screen of each frame from the start until the start screen is up.
        /// </summary>
        internal List<GameScreen> StartupScreens = new List<GameScreen>();
        internal TimeSpan LogoTime;

        public GameFixture()
        {
            new Thread(() => { foreach (Action a in _work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
            Do(() =>
            {
                Game = new MinerWarfareGame();
                Game.RunOneFrame();
                // The logo counts the game's own time, which a slow frame does not fully advance.
                var time = (GameTime)typeof(Microsoft.Xna.Framework.Game)
                    .GetField("_gameTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
                TimeSpan start = time.TotalGameTime;
                do
                {
                    Game.RunOneFrame();
                    StartupScreens.Add(Game.ScreenManager.GetScreens().Last());
                } while (StartupScreens.Last() is LogoScreen);
                LogoTime = time.TotalGameTime - start;
                // Frames then run as fast as they can (the game counts its rules in frames), and
                // a software renderer draws a small corner of each frame in a tenth of the time.
                Game.IsFixedTimeStep = false;
                Game._graphics.PreferredBackBufferWidth = 320;
                Game._graphics.PreferredBackBufferHeight = 180;
                Game._graphics.ApplyChanges();
                // At the screen's corner the mouse's window position is its screen position.
                Game.Window.Position = Point.Zero;
            });
        }

        /// <summary>
        /// Runs the action on the game's thread and waits for it.
        /// </summary>
        public void Do(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                _work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) throw new Exception("on the game's thread: " + error.Message, error);
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n; i++) Game.RunOneFrame();
        }

        /// <summary>
        /// Holds the keys down for some frames, then lets them go for one.
        /// </summary>
        public void Hold(int frames, params Keys[] keys)
        {
            _keys.AddRange(keys);
            Frames(frames);
            foreach (Keys k in keys) _keys.Remove(k);
            Frames(1);
        }

        public void Press(params Keys[] keys)
        {
            Hold(1, keys);
        }

        /// <summary>
        /// Presses or lets go the left mouse button of the X display the game runs on.
        /// </summary>
        public void MouseButton(bool down)
        {
            System.Diagnostics.Process.Start("xdotool", down ? "mousedown 1" : "mouseup 1").WaitForExit();
            // The window keeps the pointer's last state until its events or a warp renew it.
            MouseState m = Mouse.GetState();
            Mouse.SetPosition(m.X, m.Y);
        }

        /// <summary>
        /// Leaves only the background screen, with nobody joined and no keys held.
        /// </summary>
        internal void Reset()
        {
            foreach (GameScreen screen in Game.ScreenManager.GetScreens())
                if (!(screen is BackgroundScreen))
                    Game.ScreenManager.RemoveScreen(screen);
            foreach (var slots in new Array[] { Globals.joined, Globals.ready, Globals.double_mode, Globals.fav_level })
                Array.Clear(slots);
            _keys.Clear();
            Frames(1);
        }

        /// <summary>
        /// Starts a round on a level as the lobby does, with the keyboard's slot 0 joined (two
        /// players in double mode), and lets the players appear.
        /// </summary>
        internal MyGameScreen StartRound(int level, bool double_mode = false)
        {
            Reset();
            Globals.joined[0] = true;
            Globals.double_mode[0] = double_mode;
            var round = new MyGameScreen(level);
            Game.ScreenManager.AddScreen(round);
            Frames(40);
            return round;
        }

        /// <summary>
        /// A private field of an object, looked up along its base classes.
        /// </summary>
        internal static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        internal static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        internal T Top<T>() where T : GameScreen
        {
            return Game.ScreenManager.GetScreens().OfType<T>().LastOrDefault();
        }

        public void Dispose()
        {
            _work.CompleteAdding();
        }
    }
}
