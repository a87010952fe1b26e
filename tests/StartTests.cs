/*
 * Checks what the shared game fixture recorded during start-up: the logo screen shown for about
 * three to four seconds, then the start screen with its music playing, after the sound, level and
 * vocabulary data were loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FarseerPhysics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class StartTests
    {
        private readonly GameFixture _game;

        public StartTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void The_game_starts_with_the_logo_then_the_start_screen()
        {
            // ContentManager keeps its loaded assets in the private loadedAssets dictionary, keyed
            // by path with forward slashes, so reflection shows which assets start-up loaded.
            var loaded = (Dictionary<string, object>)typeof(ContentManager)
                .GetField("loadedAssets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_game.Game.Content);
            Assert.Contains("Audio/SE/MINEPICK", loaded.Keys);
            Assert.Contains("Graphics/Levels/level_9", loaded.Keys);
            Assert.IsType<LogoScreen>(_game.StartupScreens.First());
            Assert.InRange(_game.LogoTime.TotalSeconds, 2.9, 4.5);
            Assert.IsType<StartScreen>(_game.StartupScreens.Last());
            Assert.Equal("DIG FOR GOLD!", Globals.vocabs[42]);
            Assert.Same(Sounds.musics[0], MediaPlayer.Queue.ActiveSong);
        }
    }
}
