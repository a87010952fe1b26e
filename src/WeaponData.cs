#region file description
/*
 * Weapon
 * 
 * The Weapon struct contains all the datas about the difference kind of weapon
 * PS: there's a short description of the ammunation of each weapon.
 */
#endregion
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
namespace FarseerPhysics
{
    /// <summary>
    /// Value type, so every static weapon below, every copy placed in the tier lists and every copy
    /// returned by randomWeapon is independent. Changing a field on a returned copy never changes
    /// the catalogue entry, and changing a catalogue entry after the lists are built never reaches
    /// the copies already in the lists.
    /// </summary>
    struct WeaponData
    {
        
        /// <summary>
        /// Shown to the player. It is also the sort key for allWeapons_sorted, so it can differ
        /// from the field name, as "Mirror" for Mirrow and "Duke" for Nuke do.
        /// </summary>
        public string name;             // nome arma
        public string texFileName;      // nome immagine
        /// <summary>
        /// Filled from the constructor parameter reloadTime. Every value in this file is a whole
        /// count, from 2 for Master Blaster and Fire! up to 90 for Rockets and Granny.
        /// </summary>
        public int rec_time;            // tempo di recupero, lo avvia in automatico quando in timer arriva a 0, vedi comando pronto.
        public string shootinSoundName;  // sound when shot
        /// <summary>
        /// Spread applies to each side of the aim, so the total cone is twice this value. Wrath's
        /// 360 and Lich's 180 therefore both cover at least a full circle, and 0 fires straight.
        /// </summary>
        public int accuracyDeg;         // accuratezza in gradi, la trasforma poi in rad, disperdera' i proiettili di un tot di gradi verso ognuna delle due direzioni
        /// <summary>
        /// Struct copy of the AmmunitionData static, taken when the weapon is constructed. Later
        /// edits to that AmmunitionData static do not reach weapons that already exist.
        /// </summary>
        public AmmunitionData ammo;     // pallette dell'arma
        public float exitSpeed;         // velocita di uscita
        /// <summary>
        /// The Belt items use 0.5, Photon and Gauss use 0.75, Arthur, Krom and MinePick use 1.75,
        /// and the rest use 1.
        /// </summary>
        public float exitDistance;      // distanza dall'arma alla qual spawna la pallottola
        public bool soundPlayOnce;      // il suono parte ogni volta che le palle escono o solo una volta quando si prende il button?
        /// <summary>
        /// Upper limit on live projectiles for this weapon, counted per projectile rather than per
        /// trigger pull. Super Shot fires 24 per pull against a capacity of 12, and Wrath fires 48
        /// against 1.
        /// </summary>
        public int clipCapacity;        // how many projectiles (on screen count) can this guy have on screen at once            
        /// <summary>
        /// Number of projectiles released by one trigger pull. Each of them is spread separately
        /// within accuracyDeg.
        /// </summary>
        public int manyshot;            // colpi per sparata
        /// <summary>
        /// Number of frames in the weapon texture's animation strip.
        /// </summary>
        public int frame_count;         // instead of radius, what is the texture's frame count ( a->1 b->8 t->4 )
        public int frame_duration;      // how many frame do the animations last
        /// <summary>
        /// type: 0 melee
        ///       1 firearm
        /// </summary>
        public int type;
        #region Other stuff

        //notice: sorry for the lack of camelCase but i have to keep the differences clear.
        public float accuracy { get { return accuracyDeg / 180f * MathHelper.Pi; } }

        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public WeaponData(string name, int type, string texFileName, string shootinSoundName, bool soundPlayOnce, int reloadTime, int accuracyDeg, AmmunitionData ammo, float exitSpeed, float exitDistance, int manyshot, int clipCapacity, int frame_count, int frame_duration)
        {
            this.name = name;
            this.type = type;
            this.texFileName = texFileName;
            this.shootinSoundName = shootinSoundName;
            this.rec_time = reloadTime;
            this.accuracyDeg = accuracyDeg;
            this.ammo = ammo;
            this.exitSpeed = exitSpeed;
            this.exitDistance = exitDistance;
            this.soundPlayOnce = soundPlayOnce;
            this.clipCapacity = clipCapacity;
            this.manyshot = manyshot;
            this.frame_count = frame_count;
            this.frame_duration = frame_duration;
        }
        /// <summary>
        /// Builds allWeapons and its name-sorted copy once. A second call returns at once because
        /// the list is no longer null, so calling it repeatedly is harmless. Until it has run, both
        /// lists are null.
        /// </summary>
        public static void init()
        {
            // This is the only guard on init. Setting allWeapons to null elsewhere would make the
            // next call rebuild both lists from the static fields.
            if (allWeapons != null)
                return;
            // The order of the Add calls below is the order of allWeapons: plot weapons, then the
            // levelled firearms, then Belt items, then Gold. Test and MinePick are never added.
            allWeapons = new List<WeaponData>();

            // The plot weapons come first.
            allWeapons.Add(Arthur);
            allWeapons.Add(Krom);
            allWeapons.Add(Wrath);
            allWeapons.Add(Lich);

            // Entries from the Level 1 and Level 2 regions follow, in region order.
            allWeapons.Add(Flintlock);
            allWeapons.Add(BigMama);
            allWeapons.Add(GlockParty);
            allWeapons.Add(Face);
            allWeapons.Add(Squirter);
            allWeapons.Add(MasterBlaster);
            allWeapons.Add(Foehn);
            allWeapons.Add(Lava);
            allWeapons.Add(BoomStick);
            allWeapons.Add(SuperShot);
            allWeapons.Add(Assault);
            allWeapons.Add(Mini);
            allWeapons.Add(Mega);
            allWeapons.Add(Gangsta);
            allWeapons.Add(Mafia);
            allWeapons.Add(Spread);
            allWeapons.Add(Rampage);
            allWeapons.Add(Mirrow);
            allWeapons.Add(Ricochet);
            allWeapons.Add(Ghost);
            allWeapons.Add(Spectre);
            allWeapons.Add(Chtulu);
            allWeapons.Add(Photon);
            allWeapons.Add(Gauss);
            allWeapons.Add(Rockets);
            allWeapons.Add(Rocket4);
            allWeapons.Add(Granny);
            allWeapons.Add(Daddy);
            allWeapons.Add(Flame);


            // The Belt items, whose type is 2, are added after all the firearms.
            allWeapons.Add(TNT);
            allWeapons.Add(Banana);
            allWeapons.Add(Bomb);
            allWeapons.Add(Shuriken);
            allWeapons.Add(Boogus);
            allWeapons.Add(Nuke);
            // Gold, the only Level 4 entry, is added last.
            allWeapons.Add(Gold);

            // A separate list holding the same struct copies, so sorting it leaves the insertion
            // order of allWeapons untouched.
            allWeapons_sorted = new List<WeaponData>(allWeapons);
            // Orders by display name using string.CompareTo, which compares according to the
            // current culture. List.Sort is not stable, so if two entries ever shared a name their
            // relative order could change from run to run.
            allWeapons_sorted.Sort(delegate(WeaponData a, WeaponData b) { return a.name.CompareTo(b.name);});
            
        }

        /// <summary>
        /// Returns a uniformly random weapon from the tier list for the given level, choosing the
        /// demo list when Globals.is_demo is set. Level 0 maps to the level 1 list, 1 to level 2, 2
        /// to level 3, and any other value to level 4. level must still lie between 0 and 3,
        /// because last_weapon is indexed before the switch and any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static WeaponData randomWeapon(int level)
        {
            // This read happens before the switch, so it also serves as the bounds check on level.
            // The value read here is overwritten before it is used.
            int last_wp = last_weapon[level];
            List<WeaponData> TheWeaponOfTheLevel = null;
            // Demo tiers hold four entries each, except the fourth, which holds only Gold.
            if(Globals.is_demo)
                switch (level)  {
                    // The demo level 1 list holds Boom Stick, Assault, TNT and Banana.
                    case 0:
                        TheWeaponOfTheLevel = WeaponData.level1Wps_demo;
                        break;
                    // The demo level 2 list holds Mini, Mirror, Bomb and Boogus.
                    case 1:
                        TheWeaponOfTheLevel = WeaponData.level2Wps_demo;
                        break;
                    // The demo level 3 list holds Rampage, Mazinga, Duke and Ninja!.
                    case 2:
                        TheWeaponOfTheLevel = WeaponData.level3Wps_demo;
                        break;
                    // Every level other than 0, 1 or 2 falls through to this branch. Only 3
                    // actually reaches it, since last_weapon has four slots.
                    default:
                        TheWeaponOfTheLevel = WeaponData.level4Wps_demo;
                        break;
                    }
            else
            switch (level)
            {
                // The full level 1 list has 13 entries.
                case 0:
                    TheWeaponOfTheLevel = WeaponData.level1Wps;
                    break;
                // The full level 2 list has 17 entries, four of which also appear in level 1.
                case 1:
                    TheWeaponOfTheLevel = WeaponData.level2Wps;
                    break;
                // The full level 3 list has 12 entries.
                case 2:
                    TheWeaponOfTheLevel = WeaponData.level3Wps;
                    break;
                // The full level 4 list holds only Gold, so this tier always returns Gold.
                default:
                    TheWeaponOfTheLevel = WeaponData.level4Wps;
                    break;
            }
            // Random.Next(n) returns a value from 0 to n-1. With 13 entries in level 1 the index
            // runs from 0 to 12, and with one entry in level 4 it is always 0. An empty list would
            // make Next(0) return 0, and the indexing below would then throw.
            last_wp = Globals.Random.Next(TheWeaponOfTheLevel.Count);
            // Stores an index into whichever list was used, demo or full. The same stored number
            // names different weapons in the two modes, for example 0 is Flintlock in the full
            // level 1 list and Boom Stick in the demo one.
            last_weapon[level] = last_wp;
            // Returns a struct copy, so changes to the result do not alter the tier list or the
            // static field.
            return TheWeaponOfTheLevel[last_wp];
        }
        /*
         * Type guide:
         * 0 -> melee weapons
         * 1 -> firearms
         * 2 -> grenade
        */
        
        #region Weapon Definition

        #region Plot Weapons
        public static WeaponData Arthur = new WeaponData("Arthur",                          //  nome arma           
                                                         1,                                 //  tipo di arma
                                                         "Gun - Arthur",                    //  nome immagine
                                                         "SLASH2",                          //  name of the sound
                                                         false,                             //  sound play once
                                                         12,                                //  tempo di recupero
                                                          25,                               //  accuratezza in gradi
                                                          AmmunitionData.Melee_1,           //  proiettile
                                                          1,                                //  velocita di uscita
                                                          1.75f,                            //  distanza dallo sprite
                                                          6,                                //  colpi per sparata
                                                          300,                              //  colpi in memoria
                                                          3,                                // frame count
                                                          3);                              // frame duration

        /// <summary>
        /// Krom has a longer recovery than Arthur (18 against 12) and a smaller live limit (120
        /// against 300). It carries Melee_2, which has twice Melee_1's damage.
        /// </summary>
        public static WeaponData Krom = new WeaponData("Krom",                              //  nome arma           
                                                         1,                                 //  tipo di arma
                                                         "Gun - Krom",                      //  nome immagine
                                                         "SLASH2",                          //  name of the sound
                                                         false,                             //  sound play once
                                                         18,                                //  tempo di recupero
                                                          25,                               //  accuratezza in gradi
                                                          AmmunitionData.Melee_2,           //  proiettile
                                                          1,                                //  velocita di uscita
                                                          1.75f,                            //  distanza dallo sprite
                                                          6,                                //  colpi per sparata
                                                          120,                               //  colpi in memoria
                                                          3,                                // frame count
                                                          3);                              // frame duration

        /// <summary>
        /// Wrath fires 48 projectiles with a spread of 360 degrees each side, while its live limit
        /// is 1. Its projectiles use Star_3, which passes through like a ghost and lasts 100
        /// frames.
        /// </summary>
        public static WeaponData Wrath = new WeaponData("Wrath",                            //  nome arma           
                                                         1,                                 //  tipo di arma
                                                         "Gun - Wrath",                     //  nome immagine
                                                         "SAINT9",                          //  name of the sound
                                                         false,                             //  sound play once
                                                         60,                                //  tempo di recupero
                                                          360,                               //  accuratezza in gradi
                                                          AmmunitionData.Star_3,            //  proiettile
                                                          35,                               //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          48,                                //  colpi per sparata
                                                          1,                                //  colpi in memoria
                                                          3,                                // frame count
                                                          30);                              // frame duration

        /// <summary>
        /// Lich fires 48 projectiles per pull with a spread of 180 degrees each side, which covers
        /// a full circle. Its live limit of 48 equals one pull, and its sound plays once per button
        /// press.
        /// </summary>
        public static WeaponData Lich = new WeaponData("Lich",                              //  nome arma           
                                                         1,                                 //  tipo di arma
                                                         "Gun - Lich",                      //  nome immagine
                                                         "DARKNESS4",                       //  name of the sound
                                                         true,                              //  sound play once
                                                         8,                                 //  tempo di recupero
                                                          180,                              //  accuratezza in gradi
                                                          AmmunitionData.Star_4,            //  proiettile
                                                          25,                               //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          48,                                //  colpi per sparata
                                                          48,                                //  colpi in memoria
                                                          3,                                // frame count
                                                          2);                              // frame duration

        #endregion
        #region Level 1 Weapons

        /// <summary>
        /// Flintlock fires one shot per pull, with a 5 degree spread each side and a limit of 42
        /// live projectiles.
        /// </summary>
        public static WeaponData Flintlock = new WeaponData("Flintlock",                        //  nome arma           
                                                         1,                                 //  tipo di arma             
                                                         "Gun - Handcannon",                //  nome immagine
                                                         "GUN_01",                          //  name of the sound
                                                         false,                             //  sound play once    
                                                         15,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Gun_1,             //  proiettile
                                                          70,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          42,                               //  colpi in memoria
                                                          4,                                // frame count
                                                          5);                              // frame duration

        /// <summary>
        /// Big Mama's Gun_2 bullet deals 33 damage, compared with 23 for Flintlock's Gun_1.
        /// </summary>
        public static WeaponData BigMama = new WeaponData("Big Mama",                            //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Revolver",                  //  nome immagine
                                                         "GUN_02",                          //  name of the sound
                                                         false,                             //  sound play once    
                                                         12,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Gun_2,             //  proiettile
                                                          80,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          36,                               //  colpi in memoria
                                                          3,                                // frame count
                                                          6);                              // frame duration

        /// <summary>
        /// Glock Party fires 2 projectiles per pull. Each uses Gun_3 at 13 damage, giving 26 per
        /// pull if both hit.
        /// </summary>
        public static WeaponData GlockParty = new WeaponData("Glock Party",                        //  nome arma           
                                                         1,                                 //  tipo di arma              
                                                         "Gun - Glock",                     //  nome immagine
                                                         "GUN_03",                          //  name of the sound
                                                         false,                             //  sound play once    
                                                         12,                                //  tempo di recupero
                                                          7,                                //  accuratezza in gradi
                                                          AmmunitionData.Gun_3,             //  proiettile
                                                          70,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          2,                                //  colpi per sparata
                                                          42,                               //  colpi in memoria
                                                          3,                                // frame count
                                                        6);                                // frame duration

        /// <summary>
        /// Not in the Face fires Flare_01, which has a blast range of 3 and is the only explosive
        /// bullet in Level 1 apart from the belt items.
        /// </summary>
        public static WeaponData Face = new WeaponData("Not in the Face",                        //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                     "Gun - Face",                      //  nome immagine
                                                     "GUN_01",                          //  name of the sound
                                                         false,                             //  sound play once    
                                                         15,                                //  tempo di recupero
                                                          5,                               //  accuratezza in gradi
                                                          AmmunitionData.Flare_01,          //  proiettile
                                                          70,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          18,                               //  colpi in memoria
                                                          4,                                // frame count
                                                        5);                                // frame duration

        /// <summary>
        /// Squirter recovers in 3, and its sound plays only once per button press. Water_1 has
        /// DumDum, so it deals 2 damage to terrain and 4 to players.
        /// </summary>
        public static WeaponData Squirter = new WeaponData("Squirter",                     //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Squirter",                  //  nome immagine
                                                         "Fire_01",                         //  name of the sound
                                                         true,                              //  sound play once    
                                                         3,                                 //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Water_1,           //  proiettile
                                                          45,                               //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          250,                               //  colpi in memoria
                                                          3,                                // frame count
                                                          8);                              // frame duration

        /// <summary>
        /// Master Blaster has the shortest recovery together with Fire! (2) and a live limit of
        /// 500. Water_2 deals 4 damage to players.
        /// </summary>
        public static WeaponData MasterBlaster = new WeaponData("Master Blaster",                  //  nome arma           
                                                         1,                                 //  tipo di arma  
                                                         "Gun - Master Blaster",            //  nome immagine
                                                         "Fire_01",                         //  name of the sound
                                                         true,                              //  sound play once    
                                                         2,                                 //  tempo di recupero
                                                          1,                                //  accuratezza in gradi
                                                          AmmunitionData.Water_2,           //  proiettile
                                                          75,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          500,                              //  colpi in memoria
                                                          3,                                       // frame count
                                                          2);

        /// <summary>
        /// Foehn fires 5 projectiles per pull. Gun_Air deals 1 damage and lives only 3 frames,
        /// which gives this weapon a very short reach.
        /// </summary>
        public static WeaponData Foehn = new WeaponData("Foehn",                               //  nome arma           
                                                         1,                                 //  tipo di arma              
                                                         "Gun - Foehn",                     //  nome immagine
                                                         "FOEHN",                           //  name of the sound
                                                         true,                              //  sound play once    
                                                         4,                                 //  tempo di recupero
                                                          15,                               //  accuratezza in gradi
                                                          AmmunitionData.Gun_Air,           //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          5,                                //  colpi per sparata
                                                          500,                              //  colpi in memoria
                                                          3,                                 // frame count
                                                          2);

        /// <summary>
        /// Lava uses the same sound and timings as Foehn but fires 6 projectiles per pull. Fire_2
        /// has DumDum, so each one deals 4 damage to players.
        /// </summary>
        public static WeaponData Lava = new WeaponData("Lava",                                //  nome arma           
                                                         1,                                //  tipo di arma  
                                                         "Gun - Lava",                      //  nome immagine
                                                         "FOEHN",                           //  name of the sound
                                                         true,                              //  sound play once    
                                                         4,                                 //  tempo di recupero
                                                          15,                               //  accuratezza in gradi
                                                          AmmunitionData.Fire_2,            //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          6,                                //  colpi per sparata
                                                          250,                              //  colpi in memoria
                                                          3,                                 // frame count
                                                          2);

        /// <summary>
        /// Boom Stick fires 8 pellets within 9 degrees each side, and its live limit of 18 is just
        /// over two pulls.
        /// </summary>
        public static WeaponData BoomStick = new WeaponData("Boom Stick",                   //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Shotgun",                   //  nome immagine
                                                         "SHOTGUN_1",                       //  name of the sound
                                                         false,                             //  sound play once    
                                                         21,                                //  tempo di recupero
                                                          9,                                //  accuratezza in gradi
                                                          AmmunitionData.Shotgun_1,         //  proiettile
                                                          50,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          8,                                //  colpi per sparata
                                                          18,                               //  colpi in memoria
                                                          8,                                 // frame count
                                                          2);

        /// <summary>
        /// Super Shot fires 24 pellets per pull but allows only 12 live projectiles.
        /// </summary>
        public static WeaponData SuperShot = new WeaponData("Super Shot",                   //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - SuperShotgun",              //  nome immagine
                                                         "SHOTGUN_2",                       //  name of the sound
                                                         false,                             //  sound play once    
                                                         35,                                //  tempo di recupero
                                                          9,                                //  accuratezza in gradi
                                                          AmmunitionData.Shotgun_2,         //  proiettile
                                                          50,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          24,                                //  colpi per sparata
                                                          12,                               //  colpi in memoria
                                                          8,                                 // frame count
                                                          5);

        /// <summary>
        /// Assault fires 3 projectiles per pull, at 12 damage each.
        /// </summary>
        public static WeaponData Assault = new WeaponData("Assault",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Famas",                     //  nome immagine
                                                         "MACHINEGUN_1",                    //  name of the sound
                                                         false,                             //  sound play once    
                                                         15,                                //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Machinegun_1,      //  proiettile
                                                          75,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          3,                                //  colpi per sparata
                                                          30,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          5);                              // frame duration

        /// <summary>
        /// Mini uses the same Machinegun_2 ammo as Mafia, but fires 3 per pull instead of 1 and
        /// recovers in 9 instead of 11.
        /// </summary>
        public static WeaponData Mini = new WeaponData("Mini",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Heavy Machingun",           //  nome immagine
                                                         "MACHINEGUN_2",                    //  name of the sound
                                                         true,                              //  sound play once    
                                                         9,                                 //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Machinegun_2,      //  proiettile
                                                          75,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          3,                                //  colpi per sparata
                                                          50,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          3);

        /// <summary>
        /// Mega has the shortest recovery of the automatic weapons, at 6.
        /// </summary>
        public static WeaponData Mega = new WeaponData("Mega",                             //  nome arma           
                                                         1,                                 //  tipo di arma  
                                                         "Gun - Mega",                      //  nome immagine
                                                         "MACHINEGUN_2",                    //  name of the sound
                                                         true,                              //  sound play once    
                                                         6,                                 //  tempo di recupero
                                                          10,                               //  accuratezza in gradi
                                                          AmmunitionData.Machinegun_3,      //  proiettile
                                                          75,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          5,                                //  colpi per sparata
                                                          75,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          2);

        /// <summary>
        /// Gangsta has the fastest exit speed among the bullet weapons, at 90, and recovers in 4.
        /// </summary>
        public static WeaponData Gangsta = new WeaponData("Gangsta",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Gangsta",            //  nome immagine
                                                         "MACHINEGUN_1",                    //  name of the sound
                                                         false,                             //  sound play once    
                                                         4,                                 //  tempo di recupero
                                                          10,                               //  accuratezza in gradi
                                                          AmmunitionData.Machinegun_4,      //  proiettile
                                                          90,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          60,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          3);

        /// <summary>
        /// Mafia fires one shot per pull with 6 degrees of spread. Its sound plays once per button
        /// press.
        /// </summary>
        public static WeaponData Mafia = new WeaponData("Mafia",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Mafia",                     //  nome immagine
                                                         "MACHINEGUN_2",                    //  name of the sound
                                                         true,                              //  sound play once    
                                                         11,                                 //  tempo di recupero
                                                          6,                                //  accuratezza in gradi
                                                          AmmunitionData.Machinegun_2,      //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          50,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          3);

        /// <summary>
        /// Spread fires 5 projectiles within 15 degrees each side.
        /// </summary>
        public static WeaponData Spread = new WeaponData("Spread",                               //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Spread",                    //  nome immagine
                                                         "MACHINEGUN_3",                    //  name of the sound
                                                         true,                              //  sound play once    
                                                         12,                                 //  tempo di recupero
                                                          15,                               //  accuratezza in gradi
                                                          AmmunitionData.Spreadgun_1,       //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          5,                                //  colpi per sparata
                                                          45,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          4);                              // frame duration

        /// <summary>
        /// Rampage fires 9 projectiles within 30 degrees each side, a 60 degree cone in total.
        /// </summary>
        public static WeaponData Rampage = new WeaponData("Rampage",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Rampage",                   //  nome immagine
                                                         "MACHINEGUN_4",                    //  name of the sound
                                                         true,                              //  sound play once    
                                                         12,                                //  tempo di recupero
                                                          30,                               //  accuratezza in gradi
                                                          AmmunitionData.Spreadgun_2,       //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          9,                                //  colpi per sparata
                                                          60,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          4);

        #endregion
        #region Level 2 Weapons

        /// <summary>
        /// The field is named Mirrow but the display name is "Mirror". The texture name keeps the
        /// spelling "Mirrow".
        /// </summary>
        public static WeaponData Mirrow = new WeaponData("Mirror",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Mirrow",                    //  nome immagine
                                                         "LASER_1",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         12,                                //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Glass_1,           //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          28,                               //  colpi in memoria
                                                          3,                                 // frame count
                                                          6);                              // frame duration

        /// <summary>
        /// Ricochet fires 12 Glass_2 projectiles that bounce, with a recovery of 42.
        /// </summary>
        public static WeaponData Ricochet = new WeaponData("Ricochet",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Ricochet",                  //  nome immagine
                                                         "LASER_2",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         42,                                //  tempo di recupero
                                                          9,                                //  accuratezza in gradi
                                                          AmmunitionData.Glass_2,           //  proiettile
                                                          40,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          12,                               //  colpi per sparata
                                                          18,                               //  colpi in memoria
                                                          8,                                 // frame count
                                                          6);

        /// <summary>
        /// Ghost fires Ghost_1 projectiles, which have the Ghost special, with 1 degree of spread.
        /// </summary>
        public static WeaponData Ghost = new WeaponData("Ghost",                             //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Ghost",                     //  nome immagine
                                                         "LASER_3",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         12,                                //  tempo di recupero
                                                          1,                                //  accuratezza in gradi
                                                          AmmunitionData.Ghost_1,           //  proiettile
                                                          60,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          30,                               //  colpi in memoria
                                                          4,                                 // frame count
                                                          4);

        /// <summary>
        /// Spectre has 0 spread and a slow exit speed of 25. Ghost_2 lives for 175 frames.
        /// </summary>
        public static WeaponData Spectre = new WeaponData("Spectre",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Spectre",                   //  nome immagine
                                                         "LASER_4",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         60,                                //  tempo di recupero
                                                          0,                                //  accuratezza in gradi
                                                          AmmunitionData.Ghost_2,           //  proiettile
                                                          25,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          8,                                //  colpi in memoria
                                                          4,                                 // frame count
                                                          20);

        /// <summary>
        /// Chtulu has the slowest exit speed in this file, at 10, and fires Star_2 with a life of
        /// 150.
        /// </summary>
        public static WeaponData Chtulu = new WeaponData("Chtulu",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Chtulu",                    //  nome immagine
                                                         "LASER_4",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         30,                                //  tempo di recupero
                                                          0,                                //  accuratezza in gradi
                                                          AmmunitionData.Star_2,            //  proiettile
                                                          10,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          8,                                //  colpi in memoria
                                                          2,                                 // frame count
                                                          4);

        /// <summary>
        /// Photon spawns its projectile at 0.75 and fires it at 110. Laserbeam_1 has a mass of 0.
        /// </summary>
        public static WeaponData Photon = new WeaponData("Photon",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Laser",                     //  nome immagine
                                                         "LASER_5",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         10,                                //  tempo di recupero
                                                          0,                                //  accuratezza in gradi
                                                          AmmunitionData.Laserbeam_1,       //  proiettile
                                                          110,                              //  velocita di uscita
                                                          0.75f,                            //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          45,                               //  colpi in memoria
                                                          3,                                 // frame count
                                                          5);

        /// <summary>
        /// Gauss fires Gauss_1, which deals 100 damage with a mass of 1. It allows only 4 live
        /// projectiles.
        /// </summary>
        public static WeaponData Gauss = new WeaponData("Gauss",                        //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Gauss",                     //  nome immagine
                                                         "LASER_6",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         60,                                //  tempo di recupero
                                                          0,                                //  accuratezza in gradi
                                                          AmmunitionData.Gauss_1,           //  proiettile
                                                          110,                              //  velocita di uscita
                                                          0.75f,                            //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          4,                                //  colpi in memoria
                                                          4,                                 // frame count
                                                          20);


        /// <summary>
        /// Rockets uses Rocket_1, which has a blast range of 7 and a blast power of 10.
        /// </summary>
        public static WeaponData Rockets = new WeaponData("Rockets",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Rocket Launcher",           //  nome immagine
                                                         "GRENADE_01",                      //  name of the sound
                                                         false,                             //  sound play once    
                                                         90,                                //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Rocket_1,          //  proiettile
                                                          70,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          4,                                //  colpi in memoria
                                                          4,                                 // frame count
                                                          20);

        /// <summary>
        /// The field is Rocket4 but the display name is "Mazinga". It fires 4 Rocket_2 rockets per
        /// pull, which is also its live limit.
        /// </summary>
        public static WeaponData Rocket4 = new WeaponData("Mazinga",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Rocket4",                   //  nome immagine
                                                         "GRENADE_02",                      //  name of the sound
                                                         false,                             //  sound play once    
                                                         80,                                //  tempo di recupero        
                                                          10,                               //  accuratezza in gradi
                                                          AmmunitionData.Rocket_2,          //  proiettile
                                                          35,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          4,                                //  colpi per sparata
                                                          4,                                //  colpi in memoria
                                                          4,                                 // frame count
                                                          20);

        /// <summary>
        /// Granny's Rocket_4 is affected by gravity, has a blast range of 10 and deals 125 damage.
        /// </summary>
        public static WeaponData Granny = new WeaponData("Granny",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Granny",                    //  nome immagine
                                                         "GRENADE_01",                      //  name of the sound
                                                         false,                             //  sound play once    
                                                         90,                                //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Rocket_4,          //  proiettile
                                                          25,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          4,                                //  colpi in memoria
                                                          4,                                 // frame count
                                                          20);

        /// <summary>
        /// Daddy recovers in 20, far faster than the other rocket weapons. Rocket_5 is affected by
        /// gravity.
        /// </summary>
        public static WeaponData Daddy = new WeaponData("Daddy",                       //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Daddy",                     //  nome immagine
                                                         "GRENADE_01",                      //  name of the sound
                                                         false,                             //  sound play once    
                                                         20,                                //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Rocket_5,          //  proiettile
                                                          35,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          12,                                //  colpi in memoria
                                                          4,                                 // frame count
                                                          20);

        /// <summary>
        /// The display name contains "!". Fire! has the shortest recovery (2) and the shortest
        /// frame duration (1) in this file.
        /// </summary>
        public static WeaponData Flame = new WeaponData("Fire!",                             //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Flamethrower",              //  nome immagine
                                                         "Fire_01",                         //  name of the sound
                                                         true,                              //  sound play once    
                                                         2,                                 //  tempo di recupero
                                                          7,                                //  accuratezza in gradi
                                                          AmmunitionData.Fire_1,            //  proiettile
                                                          35,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          3,                                //  colpi per sparata
                                                          250,                              //  colpi in memoria
                                                          3,                                 // frame count
                                                          1);
        #endregion
        #region Belt Items
        /// <summary>
        /// The Belt items are type 2. All of them spawn at 0.5 from the sprite and use the TIRO_01
        /// sound.
        /// </summary>
        public static WeaponData TNT = new WeaponData("TNT",                        //  nome arma           
                                                         2,                                 //  tipo di arma                  
                                                         "Belt_TNT",                    //  nome immagine
                                                         "TIRO_01",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         60,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.TNT,               //  proiettile
                                                          25,                              //  velocita di uscita
                                                          0.5f,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          6,                                //  colpi in memoria
                                                            3,                              // frame count
                                                            4);

        /// <summary>
        /// Banana recovers in 15, far faster than the other belt items at 60, and allows 12 live.
        /// </summary>
        public static WeaponData Banana = new WeaponData("Banana",                        //  nome arma           
                                                         2,                                 //  tipo di arma                  
                                                         "Belt_Banana",                    //  nome immagine
                                                         "TIRO_01",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         15,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Banana,            //  proiettile 
                                                          40,                              //  velocita di uscita
                                                          0.5f,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          12,                                //  colpi in memoria
                                                          3,                                 // frame count
                                                          4);

        /// <summary>
        /// Bomb deals 175 damage with a blast power of 25.
        /// </summary>
        public static WeaponData Bomb = new WeaponData("Bomb",                       //  nome arma           
                                                         2,                                 //  tipo di arma
                                                       "Belt_Bomb",                         //  nome immagine                  
                                                         "TIRO_01",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         60,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Bomb,              //  proiettile 
                                                          25,                              //  velocita di uscita
                                                          0.5f,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          6,                                //  colpi in memoria
                                                            3,                              // frame count
                                                            4);

        /// <summary>
        /// The display name is "Ninja!". Ninja! has the shortest recovery of the Belt items, at 10.
        /// </summary>
        public static WeaponData Shuriken = new WeaponData("Ninja!",                       //  nome arma           
                                                         2,                                //  tipo di arma                  
                                                         "Belt_Shuriken",                         //  nome immagine
                                                         "TIRO_01",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         10,                                //  tempo di recupero
                                                          1,                                //  accuratezza in gradi
                                                          AmmunitionData.Shuriken,          //  proiettile
                                                          50,                              //  velocita di uscita
                                                          0.5f,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                        18,                                //  colpi in memoria
                                                        3,                                 // frame count
                                                        4);
        /// <summary>
        /// The field is Boogus but the texture is "Belt_Caccola" and the ammo is
        /// AmmunitionData.Muco.
        /// </summary>
        public static WeaponData Boogus = new WeaponData("Boogus",                       //  nome arma           
                                                         2,                                 //  tipo di arma                  
                                                         "Belt_Caccola",                    //  nome immagine
                                                         "TIRO_01",                         //  name of the sound
                                                         false,                             //  sound play once
                                                         60,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Muco,              //  proiettile
                                                          50,                              //  velocita di uscita
                                                          0.5f,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                          6,                                //  colpi in memoria
                                                        3,                                 // frame count
                                                        4);

        /// <summary>
        /// The field is Nuke but the display name is "Duke". Only one can be live at a time, and
        /// its recovery is 60.
        /// </summary>
        public static WeaponData Nuke = new WeaponData("Duke",                        //  nome arma           
                                                         2,                                 //  tipo di arma                  
                                                         "Belt_Nuke",                        //  nome immagine
                                                         "TIRO_01",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         60,                                //  tempo di recupero
                                                          5,                                //  accuratezza in gradi
                                                          AmmunitionData.Nuke_1,            //  proiettile
                                                          15,                              //  velocita di uscita
                                                          0.5f,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                        1,                                 //  colpi in memoria
                                                        3,                                 // frame count
                                                        20);
        #endregion
        #region Level 4 Weapons
        /// <summary>
        /// Gold is the only weapon in Level 4. It fires the mining Pick ammo as a firearm (type 1)
        /// with exit speed 45.
        /// </summary>
        public static WeaponData Gold = new WeaponData("Gold",                        //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gold",                        //  nome immagine
                                                         "MINEPICK",                         //  name of the sound
                                                         false,                             //  sound play once    
                                                         30,                                //  tempo di recupero
                                                          0,                                //  accuratezza in gradi
                                                          AmmunitionData.Pick,              //  proiettile
                                                          45,                              //  velocita di uscita
                                                          1,                              //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                        16,                                //  colpi in memoria
                                                        1,                                 // frame count
                                                        3);
        #endregion
        #endregion
        #region test weapons

        /// <summary>
        /// This is a copy of Rockets that even shares the display name "Rockets". It is not in
        /// allWeapons or in any tier list.
        /// </summary>
        public static WeaponData Test = new WeaponData(  "Rockets",                          //  nome arma           
                                                         1,                                 //  tipo di arma                  
                                                         "Gun - Rocket Launcher",           //  nome immagine
                                                         "GRENADE_01",                      //  name of the sound
                                                         false,                             //  sound play once    
                                                         90,                                //  tempo di recupero
                                                          3,                                //  accuratezza in gradi
                                                          AmmunitionData.Rocket_1,          //  proiettile
                                                          70,                              //  velocita di uscita
                                                          1,                                //  distanza dallo sprite
                                                          1,                                //  colpi per sparata
                                                        4,                                //  colpi in memoria
                                                        4,                                 // frame count
                                                        20);

        /// <summary>
        /// The only type 0 weapon here. Its last three arguments are clip capacity 10, frame count
        /// 3 and frame duration 3. It is not added by init or to any tier list.
        /// </summary>
        public static WeaponData MinePick = new WeaponData("MinePick",                       //  nome arma           
                                                         0,                                 //  tipo di arma                                           
                                                         "swing",                 //  nome immagine
                                                         "MINEPICK",                          //  name of the sound
                                                         true,                             //  sound play once    
                                                         9,                                //  tempo di recupero
                                                          25,                                //  accuratezza in gradi
                                                          AmmunitionData.Pick,              //  proiettile
                                                          1,                              //  velocita di uscita
                                                          1.75f,                              //  distanza dallo sprite
                                                          6,                                //  colpi per sparata
                                                          10,
                                                          3,
                                                          3);
        #endregion


        // lista di tutte le armi usabili



        public static List<WeaponData> allWeapons;
        /// <summary>
        /// This list is null until init runs. It is sorted by display name.
        /// </summary>
        public static List<WeaponData> allWeapons_sorted;

        /// <summary>
        /// These lists are filled during static initialization in textual order, which happens
        /// after every weapon field above them, so they hold fully built copies. Moving these
        /// declarations above the weapon fields would fill them with default (zeroed) structs.
        /// </summary>
        public static List<WeaponData> level1Wps = new List<WeaponData> {               // lista armi del level 1
            Flintlock, GlockParty, BoomStick, Assault, Foehn, Face, Arthur, Squirter,Gangsta, Granny, TNT, Bomb, Banana };
        /// <summary>
        /// Granny, TNT and Bomb also appear in level 1. Each list is drawn from separately, so a
        /// shared entry still has one chance in the list's size of being picked.
        /// </summary>
        public static List<WeaponData> level2Wps = new List<WeaponData> {               // lista armi del level 2
            BigMama, SuperShot, Mini, Spread, Mirrow, Photon, Ghost, Flame, Rockets, Krom, MasterBlaster, Lava, Mafia, Granny, TNT, Bomb, Boogus};
        /// <summary>
        /// Wrath and Lich, the two plot weapons not in the earlier tiers, appear here.
        /// </summary>
        public static List<WeaponData> level3Wps = new List<WeaponData> {               // lista armi del level 3
            Mega, Rampage,Ricochet, Spectre, Gauss, Rocket4, Wrath, Lich, Chtulu, Daddy, Nuke, Shuriken};
        /// <summary>
        /// Having a single entry makes the random pick for this tier fixed.
        /// </summary>
        public static List<WeaponData> level4Wps = new List<WeaponData> {               // level 4
            Gold};

        //demo weapons 
        public static List<WeaponData> level1Wps_demo = new List<WeaponData> {               // lista armi del level 1
            BoomStick, Assault, TNT, Banana };
        /// <summary>
        /// The demo lists are drawn from the same static weapons, so tuning a weapon changes it in
        /// the demo as well.
        /// </summary>
        public static List<WeaponData> level2Wps_demo = new List<WeaponData> {               // lista armi del level 2
            Mini, Mirrow, Bomb, Boogus};
        /// <summary>
        /// The demo level 3 list has four entries, so indices run from 0 to 3.
        /// </summary>
        public static List<WeaponData> level3Wps_demo = new List<WeaponData> {               // lista armi del level 3
            Rampage, Rocket4, Nuke, Shuriken};
        /// <summary>
        /// This list holds the same Gold as the full level 4 list.
        /// </summary>
        public static List<WeaponData> level4Wps_demo = new List<WeaponData> {               // level 4
            Gold};

        /// <summary>
        /// Holds one slot per level from 0 to 3, and -1 until randomWeapon has picked for that
        /// level. The array length is what limits the levels randomWeapon accepts.
        /// </summary>
        public static int[] last_weapon = {-1,-1,-1,-1 }; 
    }
}
