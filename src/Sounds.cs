/*
 * Loads all the sound effects and three background songs into static fields the first time any
 * Sounds member is touched. Each load goes through Globals.Content, so that must be ready before
 * the first access. A load that throws inside these initializers surfaces as a
 * TypeInitializationException on that first access. Every caller shares the same loaded instances.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace FarseerPhysics
{
    class Sounds
    {
        /// <summary>
        /// The constructor does nothing, since every member is static.
        /// </summary>
        public Sounds()
        {
        }
        public static SoundEffect drum_end = Globals.Content.Load<SoundEffect>(@"Audio\SE\DISH");
        public static SoundEffect drum = Globals.Content.Load<SoundEffect>(@"Audio\BGM\Drum");
        public static SoundEffect applause = Globals.Content.Load<SoundEffect>(@"Audio\SE\Applause");
        public static SoundEffect fall_and_die = Globals.Content.Load<SoundEffect>(@"Audio\SE\FALLING");
        public static SoundEffect player_damage = Globals.Content.Load<SoundEffect>(@"Audio\SE\HURT");
        public static SoundEffect portal_appears = Globals.Content.Load<SoundEffect>(@"Audio\SE\PORTAL_1");
        public static SoundEffect player_spawns = Globals.Content.Load<SoundEffect>(@"Audio\SE\PORTAL_2");
        public static SoundEffect coin_pick_up = Globals.Content.Load<SoundEffect>(@"Audio\SE\COIN");
        public static SoundEffect crate_opens = Globals.Content.Load<SoundEffect>(@"Audio\SE\CHEST");
        public static SoundEffect timer = Globals.Content.Load<SoundEffect>(@"Audio\SE\CHIP");

        /// <summary>
        /// Three songs at indices 0 to 2, loaded in the order listed.
        /// </summary>
        public static Song[] musics = {Globals.Content.Load<Song>(@"Audio\BGM\Intro"), 
                                           Globals.Content.Load<Song>(@"Audio\BGM\Music_1"),
                                      Globals.Content.Load<Song>(@"Audio\BGM\Music_2")};

        
    }

            
 }
