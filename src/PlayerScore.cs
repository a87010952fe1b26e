/*
 * Holds one player's match statistics as plain public counters. A generator fills every field with
 * random values, and a property renders the whole set as text with one "name:value" line per
 * field.
 */
namespace FarseerPhysics
{
    struct PlayerScore
    {
        public int kills;
        public int kills_with_minepick;
        public int deaths;
        public int suicides;
        public int bullets_fired;
        public int bombs_thrown;
        public int damage_caused_by_bombs;
        public int terrain_dug;
        public int crates_opened;
        public int kill_streak_max;
        public int kill_streak_current;
        public int time_flying;
        public float farthest_kill;

        /// <summary>
        /// Builds a score from random values. Random.Next(n) returns 0 to n-1, so each counter
        /// stays below its bound; for example, kills falls in 0..49.
        /// </summary>
        public static PlayerScore make_test_score() 
        {
            PlayerScore score = new PlayerScore();
            score.kills = Globals.Random.Next(50);
            score.kills_with_minepick = Globals.Random.Next(20);
            score.deaths = Globals.Random.Next(50);
            score.suicides = Globals.Random.Next(20);
            score.bullets_fired = Globals.Random.Next(5000);
            score.bombs_thrown = Globals.Random.Next(50);
            score.damage_caused_by_bombs = Globals.Random.Next(50000);
            score.terrain_dug = Globals.Random.Next(500);
            score.crates_opened = Globals.Random.Next(20);
            // Adding 1 keeps the maximum streak in 1..5, which also keeps the bound on the next
            // line positive.
            score.kill_streak_max = Globals.Random.Next(5)+1;
            // The current streak is drawn below the maximum, so it is always smaller than
            // kill_streak_max.
            score.kill_streak_current = Globals.Random.Next(score.kill_streak_max);
            score.time_flying = Globals.Random.Next(14400);
            // Dividing by 1000 gives a distance from 0 to 49.999 in steps of 0.001; for example,
            // 12345 becomes 12.345.
            score.farthest_kill = Globals.Random.Next(50000) / 1000.0f;
            return score;
        }

        /// <summary>
        /// Formats all thirteen fields in declaration order, each followed by a newline, including
        /// the last one.
        /// </summary>
        public string text
        {
            get{
                return string.Format(
                    "kills:{0}\n" +
                    "kills_with_minepick:{1}\n" +
                    "deaths:{2}\n" +
                    "suicides:{3}\n" +
                    "bullets_fired:{4}\n" +
                    "bombs_thrown:{5}\n" +
                    "damage_caused_by_bombs:{6}\n" +
                    "terrain_dug:{7}\n" +
                    "crates_opened:{8}\n" +
                    "kill_streak_max:{9}\n" +
                    "kill_streak_current:{10}\n" +
                    "time_flying:{11}\n" +
                    "farthest_kill:{12}\n",
                    kills,
                    kills_with_minepick,
                    deaths,
                    suicides,
                    bullets_fired,
                    bombs_thrown,
                    damage_caused_by_bombs,
                    terrain_dug,
                    crates_opened,
                    kill_streak_max,
                    kill_streak_current,
                    time_flying,
                    farthest_kill
                    );
            }
        }
    }
}
