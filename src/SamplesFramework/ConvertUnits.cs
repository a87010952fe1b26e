/*
 * Scales between simulation units and pixels through one shared pair of ratios, which
 * SetDisplayUnitToSimUnitRatio keeps as each other's inverse. The int and Vector2 overloads are
 * extension methods, and Mathf adds clamps for int and float.
 */
using Microsoft.Xna.Framework;

namespace FarseerPhysics.SamplesFramework
{
    /// <summary>
    /// Converts between display units (pixels) and simulation units.
    /// </summary>
    public static class ConvertUnits
    {
        /// <summary>
        /// Pixels per simulation unit, 100 by default; ToDisplayUnits and ToIntDisplayUnits
        /// multiply by it.
        /// </summary>
        private static float _displayUnitsToSimUnitsRatio = 100f;
        private static float _simUnitsToDisplayUnitsRatio = 1 / _displayUnitsToSimUnitsRatio;

        public static void SetDisplayUnitToSimUnitRatio(float displayUnitsPerSimUnit)
        {
            _displayUnitsToSimUnitsRatio = displayUnitsPerSimUnit;
            _simUnitsToDisplayUnitsRatio = 1 / displayUnitsPerSimUnit;
        }

        public static float ToDisplayUnits(this int simUnits)
        {
            return simUnits * _displayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToDisplayUnits(this Vector2 simUnits)
        {
            return simUnits * _displayUnitsToSimUnitsRatio;
        }

        /// <summary>
        /// Rounded to whole pixels, so sprites are drawn on the pixel grid.
        /// </summary>
        public static Vector2 ToIntDisplayUnits(Vector2 simUnits)
        {
            // At the default ratio, (0.123, 0.456) scales to (12.3, 45.6) and rounds to (12, 46);
            // Math.Round sends exact halves to the even whole number.
            Vector2 v = simUnits * _displayUnitsToSimUnitsRatio;
            return new Vector2((float)System.Math.Round(v.X), (float)System.Math.Round(v.Y));
        }

        /// <summary>
        /// Multiplies by the inverse ratio, so 250 pixels give 2.5 at the default.
        /// </summary>
        public static float ToSimUnits(this int displayUnits)
        {
            return displayUnits * _simUnitsToDisplayUnitsRatio;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
