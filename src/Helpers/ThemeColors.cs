using System.Windows.Media;

namespace ZALVIREX.Resources.Helpers
{
    /// <summary>
    /// Status colours are shared by both themes; Light and Dark hold the per-theme base colours.
    /// </summary>
    public static class ThemeColors
    {
        public static readonly Color Gray = Color.FromRgb(107, 114, 128);      // #6B7280
        public static readonly Color Success = Color.FromRgb(16, 185, 129);    // #10B981
        public static readonly Color Warning = Color.FromRgb(245, 158, 11);    // #F59E0B
        public static readonly Color Error = Color.FromRgb(239, 68, 68);       // #EF4444
        public static readonly Color Info = Color.FromRgb(59, 130, 246);       // #3B82F6

        // Light theme base and surface colors
        public static class Light
        {
            public static readonly Color Primary = Color.FromRgb(10, 37, 118);       // #0A2576
            public static readonly Color Secondary = Color.FromRgb(227, 247, 252);   // #E3F7FC
        }

        // Dark theme base and surface colors
        public static class Dark
        {
            public static readonly Color Primary = Color.FromRgb(147, 197, 253);     // #93C5FD
            public static readonly Color Secondary = Color.FromRgb(30, 58, 95);      // #1E3A5F
        }
    }
}
