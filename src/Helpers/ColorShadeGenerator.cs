/*
 * Derives a scale of tints and shades from one base colour, blending linearly toward white below
 * level 500 and toward black above it.
 */
using System.Linq;
using System.Windows.Media;

namespace ZALVIREX.Resources.Helpers
{
    public static class ColorShadeGenerator
    {
        public static readonly int[] ShadeLevels = [50, 100, 200, 300, 400, 500, 600, 700, 800, 900, 950];

        public static Color GetShade(Color baseColor, int level)
        {
            if (level == 500)
            {
                return baseColor;
            }

            if (level < 500)
            {
                // Example: level 100 gives ratio 0.8, so t = 0.72; a channel of 10 becomes 10 +
                // 245 × 0.72 = 186.4, truncated to 186.
                var ratio = (500.0 - level) / 500.0;
                return Lerp(baseColor, Colors.White, ratio * 0.9);  // 81% toward white at 50
            }
            else
            {
                // The upper range spans 450 levels, so level 950 reaches ratio 1.
                var ratio = (level - 500.0) / 450.0;
                return Lerp(baseColor, Colors.Black, ratio * 0.88); // max 88% toward black at 950
            }
        }

        //generate all shades at once
        public static Dictionary<int, Color> GetAllShades(Color baseColor)
        {
            // Keys follow ShadeLevels, so the result holds one entry per listed level, eleven in
            // all.
            return ShadeLevels.ToDictionary(l => l, l => GetShade(baseColor, l));
        }

        /// <summary>
        /// Alpha is blended as well, and the byte casts truncate rather than round.
        /// </summary>
        private static Color Lerp(Color from, Color to, double t)
        {
            return Color.FromArgb(
                (byte)(from.A + (to.A - from.A) * t),
                (byte)(from.R + (to.R - from.R) * t),
                (byte)(from.G + (to.G - from.G) * t),
                (byte)(from.B + (to.B - from.B) * t));
        }
    }
}
