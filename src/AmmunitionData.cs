/*
 * Defines a value-type record of projectile stats: image and hit-sound names, damage, mass, life,
 * thrust, kind, explosion range and power, gravity flag, animation frame duration and a special
 * behaviour. Every stat is filled by one positional constructor. A fixed catalogue of public
 * static instances is built from it. WeaponData's static weapon definitions read these instances
 * into their ammo field, and because both are structs, each weapon holds its own copy taken when
 * WeaponData's statics initialize. Two read-only properties derive the damage actually applied to
 * terrain and to players from the base damage and the special value.
 */
using Microsoft.Xna.Framework;
namespace FarseerPhysics
{
    /// <summary>
    /// As a struct, every assignment or parameter pass copies all fields, so editing a copy, for
    /// example a weapon's ammo field, never changes the static catalogue entry it came from, and
    /// vice versa.
    /// </summary>
    struct AmmunitionData
    {
        /// <summary>
        /// Every catalogue entry here passes either the literal text "none" or a named explosion
        /// sound, never a null reference. In this list, the entries with a non-zero explosionRange
        /// are exactly the ones with a sound other than "none", so keep the two in step when adding
        /// an entry.
        /// </summary>
        public string on_hit_sound_name;
        /// <summary>
        /// Melee_1, Melee_2 and Pick pass the four-letter string "null" here, which is ordinary
        /// text and not a null reference.
        /// </summary>
        public string texFileName;        // nome file immagine se ci casca

        /// <summary>
        /// Base value only; callers wanting the effective hit should read damage_to_terrain or
        /// damage_to_players, which double it for the Mining and DumDum specials respectively.
        /// </summary>
        public short damage;            // danno che fa

        /// <summary>
        /// Values in this catalogue run from 0 (Laserbeam_1, the only zero) up to 18 (Nuke_1).
        /// </summary>
        public float mass;               // peso, piu descrive trasport-funzioni, piu' ci metti meno questo valore
        /// <summary>
        /// Stored as short; the catalogue uses values from 2 (Pick, Melee_1, Melee_2) up to 210
        /// (Nuke_1).
        /// </summary>
        public short life;              // vita in frame proiettile se non cade a terra o si schianta
        /// <summary>
        /// Every entry in this catalogue passes 0 for this field.
        /// </summary>
        public float thrust;            // thrust = spinta, specifica l'accelerazione forzata del proiettile

        /// <summary>
        /// The catalogue uses three kinds: Projectile for bullets and rockets, Grenade for thrown
        /// items and Blade only for Pick. Melee_1 and Melee_2 are Projectile despite their names.
        /// </summary>
        public AmmunitionType type;     // tipo proiettile   
             // proprieta speciale

        public AmmoSpecial special;
        /// <summary>
        /// The constructor takes explosionRange before explosionPower, the reverse of the field
        /// order here. In each catalogue entry the eighth argument is the range and the ninth the
        /// power.
        /// </summary>
        public short explosionPower;    // forza scappelamento all'impatto con terreno o giocatore
        /// <summary>
        /// A value of 0 is used by every non-explosive entry. The largest range in the catalogue is
        /// Nuke_1 with 18.
        /// </summary>
        public short explosionRange;    // metri del raggio dell'esplosione

        /// <summary>
        /// Set to true for Rocket_4, Rocket_5, Fire_1, Water_1, Water_2 and every Grenade-type
        /// entry except Shuriken.
        /// </summary>
        public bool gravity_effect;     // if true, it slowly bends its trajectory as if it had weight

        /// <summary>
        /// Only Grenade-type entries set a non-zero value here: 12 for most, and 70 for Nuke_1.
        /// Every Projectile and Blade entry passes 0. This is a short and is separate from
        /// WeaponData's own int frame_duration.
        /// </summary>
        public short frame_duration;    // how many updates before next frame 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="texFileName"></param>
        /// <param name="damage"></param>
        /// <param name="mass"></param>
        /// <param name="life"></param>
        /// <param name="thrust"></param>
        /// <param name="type"></param>        
        /// <param name="explosionPower"></param>  
        public AmmunitionData(string texFileName,
                                string on_hit_sound_name,
                                short damage,
                                AmmunitionType type,
                                float mass,
                                short life,
                                float thrust,
                                short explosionRange,
                                short explosionPower,
                                bool gravity_effect,
                                short frame_duration,
                                AmmoSpecial special)
        {
            // A struct constructor must assign every field before it returns, so each of the
            // twelve fields is set here. Adding a field to the struct means adding both a
            // parameter and an assignment, or the constructor no longer compiles.
            this.texFileName = texFileName;
            this.on_hit_sound_name = on_hit_sound_name;
            this.damage = damage;
            // The parameter order is texFileName, sound, damage, type, mass, life, thrust, range,
            // power, gravity, frame duration, special. This differs from the field order, and
            // every catalogue call relies on it positionally.
            this.type = type;
            this.mass = mass;
            this.life = life;
            this.thrust = thrust;
            // Note that explosionPower comes from the ninth argument and explosionRange from the
            // eighth. Swapping them in a catalogue entry silently swaps blast size and push.
            this.explosionPower = explosionPower;
            this.explosionRange = explosionRange;
            this.gravity_effect = gravity_effect;
            // The eleventh positional argument is unlabelled in every catalogue entry. It is this
            // value: 0 for projectiles, 12 or 70 for grenades.
            this.frame_duration = frame_duration;

            // The special is the last argument. It is read on every access of the two damage
            // properties below, so it alone decides whether either doubling applies.
            this.special = special;

        }

        // mining ammo does double damage to the terrain
        public short damage_to_terrain
        {
            // Computed on each read with no cached result, so changing special or damage on a copy
            // takes effect on the next read. For example, Pick has damage 5 and Mining, so this
            // returns 10.
            get
            {
                // The product damage * 2 is computed as int and cast back to short. Base damages
                // up to 16383 double without wrapping; the largest in the catalogue is 250, which
                // gives 500.
                if (special == AmmoSpecial.Mining)
                    return (short)(damage * 2);
                // Every special other than Mining, including DumDum and Generator, falls through
                // here and returns the base damage unchanged. For example, Nuke_1 (250, DumDum)
                // gives terrain 250.
                return damage;
            }
        }

        // dumdum ammo does double damage to the players
        public short damage_to_players
        {
            // Mirrors damage_to_terrain but keys on DumDum. For example, Nuke_1 has damage 250, so
            // players take 500, while Fire_1 has damage 3 and gives 6.
            get
            {
                // Mining and DumDum are tested by separate properties, so an entry gets at most
                // one doubling, and only on one target. No single special value doubles both.
                if (special == AmmoSpecial.DumDum)
                    return (short)(damage * 2);
                // Non-DumDum entries return base damage here. Pick (Mining, 5) therefore gives
                // players 5 while giving terrain 10.
                return damage;
            }
        }

        #region test ammo

        /// <summary>
        /// Damage is 0 and the special is Generator, so both derived properties return 0. Neither
        /// doubling applies, and 0 doubled would stay 0 in any case.
        /// </summary>
        public static AmmunitionData Test = new AmmunitionData("Bullet - 6x6 White",
                                                                "none",                 //  suono all'impatto
                                                                0,
                                                                AmmunitionType.Projectile,      //  tipo
                                                                0.025f,                      //  peso
                                                                75,                         //  vita
                                                                0,                      //  spinta
                                                                0,                         //  range esplosione
                                                                0,                         //  potenza esplosione
                                                                false,                          //  effetto gravit
                                                                0,
                                                                AmmoSpecial.Generator); //  proprieta speciale
        #endregion

        // full ammo list

        public static AmmunitionData BunceGun_1 = new AmmunitionData(   "Bullet - 6x6 White",
                                                                        "none",                 //  suono all'impatto
                                                                        25,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.025f,                      //  peso
                                                                        75,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Bouncing); //  proprieta speciale

        /// <summary>
        /// Same arguments as BunceGun_1, including damage 25, mass 0.025 and life 75, except the
        /// special is Ghost instead of Bouncing.
        /// </summary>
        public static AmmunitionData GhostGun_1 = new AmmunitionData("Bullet - 6x6 White",
                                                                        "none",                 //  suono all'impatto
                                                                        25,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.025f,                      //  peso
                                                                        75,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Ghost); //  proprieta speciale

        /// <summary>
        /// Read by WeaponData.Flintlock. Gun_1, Gun_2 and Gun_3 share image, sound, life and zero
        /// explosion, and differ only in damage (23, 33, 13) and mass (0.025, 0.05, 0.01).
        /// </summary>
        public static AmmunitionData Gun_1 = new AmmunitionData("Bullet - 6x6 White",
                                                                "none",                 //  suono all'impatto
                                                                23,
                                                                AmmunitionType.Projectile,      //  tipo
                                                                0.025f,                      //  peso
                                                                75,                         //  vita
                                                                0,                      //  spinta
                                                                0,                         //  range esplosione
                                                                0,                         //  potenza esplosione
                                                                false,                          //  effetto gravit
                                                                0,
                                                                AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.BigMama. It has the highest damage and mass of the three Gun entries.
        /// </summary>
        public static AmmunitionData Gun_2 = new AmmunitionData("Bullet - 6x6 White",
                                                                "none",                 //  suono all'impatto
                                                                33,
                                                                AmmunitionType.Projectile,      //  tipo
                                                                0.05f,                      //  peso
                                                                75,                         //  vita
                                                                0,                      //  spinta
                                                                0,                         //  range esplosione
                                                                0,                         //  potenza esplosione
                                                                false,                          //  effetto gravit
                                                                0,
                                                                AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.GlockParty, which sets manyshot to 2. It is the lightest and weakest
        /// of the three Gun entries.
        /// </summary>
        public static AmmunitionData Gun_3 = new AmmunitionData("Bullet - 6x6 White",
                                                                    "none",                 //  suono all'impatto
                                                                    13,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.01f,                      //  peso
                                                                    75,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Face. It is the only small Projectile bullet with an explosion: range
        /// 3 and power 10, paired with the sound ESPLOSION_00.
        /// </summary>
        public static AmmunitionData Flare_01 = new AmmunitionData("Bullet - 6x6 Red",
                                                                       "ESPLOSION_00",                 //  suono all'impatto
                                                                        30,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.035f,                      //  peso
                                                                    75,                         //  vita
                                                                    0,                      //  spinta
                                                                    3,                         //  range esplosione
                                                                    10,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Star_1 has the shortest life of the Star entries at 6, against 150, 100 and 12 for the
        /// others, with mass 0.001 and damage 45.
        /// </summary>
        public static AmmunitionData Star_1 = new AmmunitionData("Bullet - 32x32 Gold",
                                                                    "none",                 //  suono all'impatto
                                                                    45,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.001f,                      //  peso
                                                                    6,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Chtulu. With mass 0.0001 and special Ghost it shares its lightness
        /// and special with Star_3, but its damage is 35 instead of 100.
        /// </summary>
        public static AmmunitionData Star_2 = new AmmunitionData("Bullet - 32x32 Eye",
                                                                    "none",                 //  suono all'impatto
                                                                    35,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.0001f,                      //  peso
                                                                    150,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Ghost);

        /// <summary>
        /// Read by WeaponData.Wrath, which spreads manyshot 48 across accuracyDeg 360. Damage is
        /// 100, and Ghost gives no doubling in either derived property.
        /// </summary>
        public static AmmunitionData Star_3 = new AmmunitionData("Bullet - 32x32 Gold",
                                                                    "none",                 //  suono all'impatto
                                                                    100,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.0001f,                      //  peso
                                                                    100,                        //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Ghost);

        /// <summary>
        /// Read by WeaponData.Lich. It has the lowest damage of the Star entries at 8, with a life
        /// of 12.
        /// </summary>
        public static AmmunitionData Star_4 = new AmmunitionData("Bullet - 18x18 Dark",
                                                                    "none",                 //  suono all'impatto
                                                                    8,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.025f,                      //  peso
                                                                    12,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Foehn. Damage 1 and life 3 make it the weakest and shortest-lived
        /// Projectile in the catalogue apart from the life-2 melee entries.
        /// </summary>
        public static AmmunitionData Gun_Air = new AmmunitionData("Bullet - 4x4 Air",
                                                                    "none",                 //  suono all'impatto
                                                                    1,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.01f,                      //  peso
                                                                    3,                        //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.BoomStick with manyshot 8. Shotgun_1 and Shotgun_2 share life 20 and
        /// differ only in damage (7 vs 4) and mass (0.008 vs 0.005).
        /// </summary>
        public static AmmunitionData Shotgun_1 = new AmmunitionData("Bullet - 6x6 White",
                                                                    "none",                 //  suono all'impatto
                                                                    7,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.008f,                      //  peso
                                                                    20,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.SuperShot, which sets manyshot to 24. That gives a lower damage per
        /// pellet than Shotgun_1 but three times the pellet count.
        /// </summary>
        public static AmmunitionData Shotgun_2 = new AmmunitionData("Bullet - 6x6 White",
                                                                    "none",                 //  suono all'impatto
                                                                    4,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.005f,                      //  peso
                                                                    20,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Assault. The Machinegun entries vary damage between 8 and 13 and life
        /// between 40 and 60. Only Machinegun_4 uses the 4x4 image.
        /// </summary>
        public static AmmunitionData Machinegun_1 = new AmmunitionData("Bullet - 6x6 White",
                                                                        "none",                 //  suono all'impatto
                                                                        12,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.01f,                      //  peso
                                                                        60,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by two weapons, WeaponData.Mini and WeaponData.Mafia. Each stores its own copy, so
        /// editing one weapon's ammo at runtime leaves the other alone.
        /// </summary>
        public static AmmunitionData Machinegun_2 = new AmmunitionData("Bullet - 6x6 White",
                                                                        "none",                 //  suono all'impatto
                                                                        13,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.01f,                      //  peso
                                                                        50,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Mega. Its mass of 0.0075 is the lightest of the Machinegun entries,
        /// and its life of 40 is the shortest.
        /// </summary>
        public static AmmunitionData Machinegun_3 = new AmmunitionData("Bullet - 6x6 White",
                                                                        "none",                 //  suono all'impatto
                                                                        11,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.0075f,                      //  peso
                                                                        40,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Gangsta. It is the heaviest Machinegun entry at 0.015 but has the
        /// lowest damage at 8.
        /// </summary>
        public static AmmunitionData Machinegun_4 = new AmmunitionData("Bullet - 4x4 White",
                                                                        "none",                 //  suono all'impatto
                                                                        8,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.015f,                      //  peso
                                                                        60,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Spread with manyshot 5. Spreadgun_1 and Spreadgun_2 are identical
        /// except for mass (0.01 vs 0.007).
        /// </summary>
        public static AmmunitionData Spreadgun_1 = new AmmunitionData("Bullet - 6x6 Red",
                                                                       "none",                 //  suono all'impatto
                                                                       15,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0.01f,                      //  peso
                                                                        75,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Rampage, which fires 9 per shot over a 30-degree accuracy.
        /// </summary>
        public static AmmunitionData Spreadgun_2 = new AmmunitionData("Bullet - 6x6 Red",
                                                                        "none",                 //  suono all'impatto
                                                                        15,
                                                                            AmmunitionType.Projectile,      //  tipo
                                                                            0.007f,                      //  peso
                                                                            75,                         //  vita
                                                                            0,                      //  spinta
                                                                            0,                         //  range esplosione
                                                                            0,                         //  potenza esplosione
                                                                            false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Mirrow. Bouncing does not affect either derived damage property, so
        /// both return the base 17.
        /// </summary>
        public static AmmunitionData Glass_1 = new AmmunitionData("Bullet - 6x6 Blue",
                                                                    "none",                 //  suono all'impatto
                                                                    17,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.01f,                      //  peso
                                                                    60,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Bouncing);

        /// <summary>
        /// Read by WeaponData.Ricochet with manyshot 12. It is Bouncing like Glass_1, but with
        /// damage 4, mass 0.002 and life 45.
        /// </summary>
        public static AmmunitionData Glass_2 = new AmmunitionData("Bullet - 6x6 Blue",
                                                                    "none",                 //  suono all'impatto
                                                                    4,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.002f,                      //  peso
                                                                    45,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Bouncing);

        /// <summary>
        /// Read by WeaponData.Ghost. Ghost_1 and Ghost_2 both carry the Ghost special but differ in
        /// image, damage (13 vs 30) and life (30 vs 175).
        /// </summary>
        public static AmmunitionData Ghost_1 = new AmmunitionData("Bullet - 6x6 Yellow",
                                                                     "none",                 //  suono all'impatto
                                                                     13,
                                                                     AmmunitionType.Projectile,      //  tipo
                                                                     0.005f,                      //  peso
                                                                     30,                         //  vita
                                                                     0,                      //  spinta
                                                                     0,                         //  range esplosione
                                                                     0,                         //  potenza esplosione
                                                                     false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Ghost);

        /// <summary>
        /// Read by WeaponData.Spectre. Its life of 175 is among the longest of the Projectile
        /// entries, behind only Rocket_4 at 200.
        /// </summary>
        public static AmmunitionData Ghost_2 = new AmmunitionData("Bullet - 11x11 Purple",
                                                                     "none",                 //  suono all'impatto
                                                                     30,
                                                                     AmmunitionType.Projectile,      //  tipo
                                                                     0.005f,                      //  peso
                                                                     175,                         //  vita
                                                                     0,                      //  spinta
                                                                     0,                         //  range esplosione
                                                                     0,                         //  potenza esplosione
                                                                     false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Ghost);

        /// <summary>
        /// Read by WeaponData.Photon. It is the only entry with mass 0; every other entry passes a
        /// positive mass.
        /// </summary>
        public static AmmunitionData Laserbeam_1 = new AmmunitionData("Bullet - 6x6 Yellow",
                                                                        "none",                 //  suono all'impatto
                                                                        25,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        0,                      //  peso
                                                                        100,                         //  vita
                                                                        0,                      //  spinta
                                                                        0,                         //  range esplosione
                                                                        0,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Gauss. Damage 100 with mass 1 and life 150, and no explosion despite
        /// the rocket-like mass.
        /// </summary>
        public static AmmunitionData Gauss_1 = new AmmunitionData("Bullet - 6x6 Black",
                                                                    "none",                 //  suono all'impatto
                                                                    100,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    1,                      //  peso
                                                                    150,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by both WeaponData.Rockets and WeaponData.Test. The Rocket entries all use sound
        /// ESPLOSION_01 and power 10, and vary range from 3 to 10.
        /// </summary>
        public static AmmunitionData Rocket_1 = new AmmunitionData("Bullet - 11x11 Red",
                                                                        "ESPLOSION_01",                 //  suono all'impatto
                                                                        75,
                                                                        AmmunitionType.Projectile,      //  tipo
                                                                        1,                      //  peso
                                                                        150,                         //  vita
                                                                        0,                      //  spinta
                                                                        7,                         //  range esplosione
                                                                        10,                         //  potenza esplosione
                                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Rocket4 (named "Mazinga") with manyshot 4. Lighter than Rocket_1
        /// (0.35 vs 1), with damage 50 and range 5.
        /// </summary>
        public static AmmunitionData Rocket_2 = new AmmunitionData("Bullet - 11x11 Red",
                                                                    "ESPLOSION_01",                 //  suono all'impatto
                                                                    50,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.35f,                      //  peso
                                                                    150,                         //  vita
                                                                    0,                      //  spinta
                                                                    5,                         //  range esplosione
                                                                    10,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// The only Rocket entry with the 18x18 image. Damage 100, but the shortest rocket life
        /// (60) and the smallest range (3).
        /// </summary>
        public static AmmunitionData Rocket_3 = new AmmunitionData("Bullet - 18x18 Red",
                                                                      "ESPLOSION_01",                 //  suono all'impatto
                                                                      100,
                                                                      AmmunitionType.Projectile,      //  tipo
                                                                      0.25f,                      //  peso
                                                                      60,                         //  vita
                                                                      0,                      //  spinta
                                                                      3,                         //  range esplosione
                                                                      10,                         //  potenza esplosione
                                                                      false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Granny. This is the largest Projectile blast range at 10 and the
        /// longest Projectile life at 200, and gravity is on.
        /// </summary>
        public static AmmunitionData Rocket_4 = new AmmunitionData("Bullet - 11x11 Red",
                                                                    "ESPLOSION_01",                 //  suono all'impatto
                                                                    125,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.25f,                      //  peso
                                                                    200,                         //  vita
                                                                    0,                      //  spinta
                                                                    10,                         //  range esplosione
                                                                    10,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Daddy. It has the same damage and range as Rocket_1 (75, 7) but mass
        /// 0.1, life 100 and gravity on.
        /// </summary>
        public static AmmunitionData Rocket_5 = new AmmunitionData("Bullet - 11x11 Red",
                                                                    "ESPLOSION_01",                 //  suono all'impatto
                                                                    75,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.1f,                      //  peso
                                                                    100,                         //  vita
                                                                    0,                      //  spinta
                                                                    7,                         //  range esplosione
                                                                    10,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Flame. DumDum doubles the player damage from 3 to 6, while terrain
        /// still takes 3.
        /// </summary>
        public static AmmunitionData Fire_1 = new AmmunitionData("Bullet - 9x9 Fire",
                                                                  "none",                 //  suono all'impatto
                                                                  3,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.0001f,                      //  peso
                                                                    35,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.DumDum);

        /// <summary>
        /// Read by WeaponData.Lava. DumDum takes damage 2 to 4 against players. A life of 6 keeps
        /// it short-ranged compared with Fire_1's 35.
        /// </summary>
        public static AmmunitionData Fire_2 = new AmmunitionData("Bullet - 6x6 Fire",
                                                                    "none",                 //  suono all'impatto
                                                                    2,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.005f,                      //  peso
                                                                    6,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.DumDum);

        /// <summary>
        /// Read by WeaponData.Squirter. Every argument matches Water_2, but the two are separate
        /// struct values, so tuning one does not change the other.
        /// </summary>
        public static AmmunitionData Water_1 = new AmmunitionData("Bullet - 6x6 Blue",
                                                                    "none",                 //  suono all'impatto
                                                                    2,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.0001f,                      //  peso
                                                                    45,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.DumDum);

        /// <summary>
        /// Read by WeaponData.MasterBlaster. DumDum gives players 4 from the base 2, and terrain 2.
        /// </summary>
        public static AmmunitionData Water_2 = new AmmunitionData("Bullet - 6x6 Blue",
                                                                    "none",                 //  suono all'impatto
                                                                    2,
                                                                    AmmunitionType.Projectile,      //  tipo
                                                                    0.0001f,                      //  peso
                                                                    45,                         //  vita
                                                                    0,                      //  spinta
                                                                    0,                         //  range esplosione
                                                                    0,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.DumDum);


        /// <summary>
        /// Read by WeaponData.TNT. This is the first Grenade-type entry; Grenade entries are the
        /// ones with a frame_duration of 12 (70 for Nuke_1).
        /// </summary>
        public static AmmunitionData TNT = new AmmunitionData("Boom - TNT",
                                                                    "ESPLOSION_01",                //  suono all'impatto
                                                                    150,
                                                                    AmmunitionType.Grenade,      //  tipo
                                                                    5,                      //  peso
                                                                    90,                         //  vita
                                                                    0,                      //  spinta
                                                                    9,                         //  range esplosione
                                                                    15,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Banana. It is much lighter than the other non-sticky grenades (0.010
        /// against 5 or 9), with range 5 and power 10.
        /// </summary>
        public static AmmunitionData Banana = new AmmunitionData("Boom - Banana",
                                                                    "ESPLOSION_01",                //  suono all'impatto
                                                                    100,
                                                                    AmmunitionType.Grenade,      //  tipo
                                                                    0.010f,                      //  peso
                                                                    45,                         //  vita
                                                                    0,                      //  spinta
                                                                    5,                         //  range esplosione
                                                                    10,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Bomb. Its power of 25 ties with Grenade as the highest below Nuke_1's
        /// 50, and its mass of 9 is second only to Nuke_1's 18.
        /// </summary>
        public static AmmunitionData Bomb = new AmmunitionData("Boom - Bomb",
                                                                    "ESPLOSION_01",                //  suono all'impatto
                                                                    175,
                                                                    AmmunitionType.Grenade,      //  tipo
                                                                    9,                      //  peso
                                                                    60,                         //  vita
                                                                    0,                      //  spinta
                                                                    7,                         //  range esplosione
                                                                    25,                         //  potenza esplosione
                                                                    true,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Boogus. It is one of three Sticky entries, with Shuriken and
        /// StickyGrenade, and has range 7 and power 15.
        /// </summary>
        public static AmmunitionData Muco = new AmmunitionData("Boom - Muco",
                                                                   "ESPLOSION_01",                //  suono all'impatto
                                                                   125,
                                                                   AmmunitionType.Grenade,      //  tipo
                                                                   1,                      //  peso
                                                                   90,                         //  vita
                                                                   0,                      //  spinta
                                                                    7,                         //  range esplosione
                                                                   15,                         //  potenza esplosione
                                                                   true,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.Sticky);

        /// <summary>
        /// Read by WeaponData.Shuriken (named "Ninja!"). It is the only Grenade-type entry with
        /// gravity off, and it has the smallest grenade range (3) and power (5).
        /// </summary>
        public static AmmunitionData Shuriken = new AmmunitionData("Boom - Shuriken",
                                                                     "ESPLOSION_01",                //  suono all'impatto
                                                                     150,
                                                                     AmmunitionType.Grenade,      //  tipo
                                                                     0.001f,                      //  peso
                                                                     45,                         //  vita
                                                                     0,                      //  spinta
                                                                    3,                         //  range esplosione
                                                                     5,                         //  potenza esplosione
                                                                     false,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.Sticky);

        /// <summary>
        /// Read by WeaponData.Nuke (named "Duke"). It holds the catalogue maxima for damage (250),
        /// mass (18), life (210), range (18), power (50) and frame_duration (70). DumDum makes
        /// player damage 500.
        /// </summary>
        public static AmmunitionData Nuke_1 = new AmmunitionData("Boom - Nuke_1",
                                                                     "ESPLOSION_02",                //  suono all'impatto
                                                                     250,
                                                                     AmmunitionType.Grenade,      //  tipo
                                                                     18,                      //  peso
                                                                     210,                         //  vita
                                                                     0,                      //  spinta
                                                                     18,                         //  range esplosione
                                                                     50,                         //  potenza esplosione
                                                                     true,                          //  effetto gravit
                                                        70,
                                                        AmmoSpecial.DumDum);

        #region/ ins in shootable

        /// <summary>
        /// Image name "bullet", damage 1, mass 0.05 and life 45, with no explosion and no special.
        /// The constructor is called with the first two arguments on one line.
        /// </summary>
        public static AmmunitionData GunShot = new AmmunitionData("bullet", "none",
                                                        1,
                                                       AmmunitionType.Projectile,      //  tipo
                                                       0.05f,                      //  peso
                                                       45,                         //  vita
                                                       0,                      //  spinta
                                                       0,                         //  range esplosione
                                                       0,                         //  potenza esplosione
                                                       false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Gold and WeaponData.MinePick. It is the only Blade-type entry. Mining
        /// makes terrain damage 10 while players take the base 5.
        /// </summary>
        public static AmmunitionData Pick = new AmmunitionData(
                                                       "null", "none",
                                                        5,
                                                        AmmunitionType.Blade,      //  tipo
                                                        0.0001f,                      //  peso
                                                        2,                         //  vita
                                                        0,                      //  spinta
                                                        0,                         //  range esplosione
                                                        0,                         //  potenza esplosione
                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.Mining);

        /// <summary>
        /// Read by WeaponData.Arthur, which sets manyshot 6 and exitSpeed 1. Its type is Projectile
        /// even though no image is named, and damage is 10 with life 2.
        /// </summary>
        public static AmmunitionData Melee_1 = new AmmunitionData(
                                                       "null", "none",
                                                        10,
                                                        AmmunitionType.Projectile,      //  tipo
                                                        0.0001f,                      //  peso
                                                        2,                         //  vita
                                                        0,                      //  spinta
                                                        0,                         //  range esplosione
                                                        0,                         //  potenza esplosione
                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);

        /// <summary>
        /// Read by WeaponData.Krom. It is the same as Melee_1 except for the doubled base damage
        /// (20).
        /// </summary>
        public static AmmunitionData Melee_2 = new AmmunitionData(
                                                       "null", "none",
                                                        20,
                                                        AmmunitionType.Projectile,      //  tipo
                                                        0.0001f,                      //  peso
                                                        2,                         //  vita
                                                        0,                      //  spinta
                                                        0,                         //  range esplosione
                                                        0,                         //  potenza esplosione
                                                        false,                          //  effetto gravit
                                                        0,
                                                        AmmoSpecial.None);


        /// <summary>
        /// Same image ("dinamite"), damage, mass, life and range as StickyGrenade. It differs only
        /// in power (25 vs 10) and special (None vs Sticky).
        /// </summary>
        public static AmmunitionData Grenade = new AmmunitionData(
                                                       "dinamite", "ESPLOSION_01",                //  nome file
                                                        50,
                                                        AmmunitionType.Grenade,      //  tipo
                                                        5,                      //  peso
                                                        180,                         //  vita
                                                        0,                      //  spinta
                                                        7,                         //  range esplosione
                                                        25,                         //  potenza esplosione
                                                        true,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.None);

        /// <summary>
        /// The Sticky counterpart of Grenade, with its explosion power lowered to 10. Sticky
        /// affects neither derived damage property, so both return 50.
        /// </summary>
        public static AmmunitionData StickyGrenade = new AmmunitionData(
                                                       "dinamite", "ESPLOSION_01",                //  nome file
                                                        50,
                                                        AmmunitionType.Grenade,      //  tipo
                                                        5,                      //  peso
                                                        180,                         //  vita
                                                        0,                      //  spinta
                                                        7,                         //  range esplosione
                                                        10,                         //  potenza esplosione
                                                        true,                          //  effetto gravit
                                                        12,
                                                        AmmoSpecial.Sticky);
        #endregion
    }
}
