/*
 * Angle helpers that reduce radians into [0, 2π) or (-π, π], plus a parser for a color's debugger
 * text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace HelperLib
{
	public static class Extensions
	{
		/// <summary>Check if value is between min and max</summary>
		public static bool IsBetween(this float value, float minAngle, float maxAngle)
		{
			// Bounds are checked before normalizing, so a range such as -π/2 to π/2 is allowed: it
			// becomes 3π/2 to π/2 and takes the wrap branch, which returns true for 0 and false
			// for π.
			if (minAngle >= maxAngle)
			{
				throw new Exception();
			}
			value %= MathHelper.TwoPi;
			if (value < 0)
			{
				value += MathHelper.TwoPi;
			}
			minAngle %= MathHelper.TwoPi;
			if (minAngle < 0)
			{
				minAngle += MathHelper.TwoPi;
			}
			maxAngle %= MathHelper.TwoPi;
			if (maxAngle < 0)
			{
				maxAngle += MathHelper.TwoPi;
			}
			if (minAngle < maxAngle)
			{
				return value < maxAngle && value > minAngle;
			}
			else
			{
				return !(value > maxAngle && value < minAngle);
			}
		}
		public static float SubtractAngle(this float value, float angle)
		{
			value %= MathHelper.TwoPi;
			if (value < 0)
			{
				value += MathHelper.TwoPi;
			}
			angle %= MathHelper.TwoPi;
			if (angle < 0)
			{
				angle += MathHelper.TwoPi;
			}
			// Example: 0.1 minus 6.2 gives -6.1, which wraps by 2π to about 0.18, the signed
			// shortest turn.
			float d_angle = value - angle;
			if (d_angle > MathHelper.Pi)
			{
				d_angle -= MathHelper.TwoPi;
			}
			if (d_angle < -MathHelper.Pi)
			{
				d_angle += MathHelper.TwoPi;
			}
			return d_angle;
		}
		public static float WrapAngle(this float angle)
		{
			angle %= MathHelper.TwoPi;
			if (Math.Abs(angle) > MathHelper.Pi)
			{
				// Example: 4 becomes 4 - 2π, about -2.28.
				angle -= Math.Sign(angle) * 2 * MathHelper.Pi;
			}
			return angle;
		}

		/// <summary>Converts a color from XNA Studio Game Debugger to a Color value.</summary>
		public static Color Parse(this Color color, string value)
		{
			string[] value_list = value.Split(' ');
			// Color is a struct, so this fills and returns a local copy and leaves the caller's
			// variable unchanged.
			color.R = Byte.Parse(value_list[0].Remove(0, 3));
			color.G = Byte.Parse(value_list[1].Remove(0, 2));
			color.B = Byte.Parse(value_list[2].Remove(0, 2));
			color.A = Byte.Parse(value_list[3].Remove(0, 2).Replace("}", string.Empty));
			return color;
		}
	}
}
