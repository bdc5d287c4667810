/*
 * Writes a complete theme into a resource dictionary in three ordered passes: color and brush
 * shades per palette, then semantic keys pointing at those brushes, then HandyControl keys
 * pointing at the semantic ones. Each pass reads keys stored by the pass before it, so the call
 * order in RegisterLightTheme and RegisterDarkTheme must be kept. Every assignment overwrites, so
 * running it again for the other theme replaces the entries under the same keys.
 */
using System.Windows;
using System.Windows.Media;
using ZALVIREX.Resources.Helpers;

namespace ZALVIREX.Resources.Services;

/// <summary>
/// 主题资源提供器：注册全套色阶画刷与语义映射。
/// </summary>
public static class ThemeShadeProvider
{
    public static void RegisterOn(ResourceDictionary target, bool isDark)
    {
        // isDark only selects the Primary/Secondary base colors and the semantic mapping; the
        // HandyControl aliases are the same for both themes.
        if (isDark)
            RegisterDarkTheme(target);
        else
            RegisterLightTheme(target);
    }

    public static void RegisterLightTheme(ResourceDictionary target)
    {
        RegisterPaletteShades(target, ThemeColors.Light.Primary, ThemeColors.Light.Secondary);
        RegisterSemanticMappings(target, isDark: false);
        RegisterHandyControlAliases(target);
    }

    public static void RegisterDarkTheme(ResourceDictionary target)
    {
        RegisterPaletteShades(target, ThemeColors.Dark.Primary, ThemeColors.Dark.Secondary);
        RegisterSemanticMappings(target, isDark: true);
        RegisterHandyControlAliases(target);
    }

    private static void RegisterPaletteShades(ResourceDictionary target, Color primary, Color secondary)
    {
        RegisterColorShades(target, "Primary", primary);
        RegisterColorShades(target, "Secondary", secondary);
        RegisterColorShades(target, "Gray", ThemeColors.Gray);
        RegisterColorShades(target, "Success", ThemeColors.Success);
        RegisterColorShades(target, "Warning", ThemeColors.Warning);
        RegisterColorShades(target, "Error", ThemeColors.Error);
        RegisterColorShades(target, "Info", ThemeColors.Info);
    }

    private static void RegisterColorShades(ResourceDictionary target, string name, Color baseColor)
    {
        Dictionary<int, Color> shades = ColorShadeGenerator.GetAllShades(baseColor);

        foreach ((int shade, Color color) in shades)
        {
            // Each level gets a Color under "Name-level" and a brush under "Name-level-Brush", for
            // example "Primary-500" and "Primary-500-Brush".
            target[$"{name}-{shade}"] = color;

            SolidColorBrush brush = new(color);
            if (brush.CanFreeze) brush.Freeze();
            target[$"{name}-{shade}-Brush"] = brush;
        }

        foreach ((int shade, Color color) in shades)
        {
            // This is perceived brightness with weights that sum to one, so the score ranges from
            // 0 to 255. For example, gray 128,128,128 scores 128, which is not above 130, so it
            // gets the 50 brush; white scores 255 and gets the 950 brush.
            int onShade = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) > 130 ? 950 : 50;
            // Runs after every shade's brush is registered; this requires GetAllShades to include
            // the 50 and 950 keys, or the indexer returns null.
            target[$"{name}-{shade}-BrushFG"] = target[$"{name}-{onShade}-Brush"];
        }

        // Same rule as the per-shade foreground: a light base maps to the 950 brush.
        string onKey = (0.299 * baseColor.R + 0.587 * baseColor.G + 0.114 * baseColor.B) > 130
            ? $"{name}-950-Brush"
            : $"{name}-50-Brush";
        // Unlike the per-shade keys, this key is chosen from the unshaded base color.
        target[$"On-{name}-Brush"] = target[onKey];
    }

    private static void RegisterSemanticMappings(ResourceDictionary target, bool isDark)
    {
        const string Neutral = "Gray";

        if (isDark)
        {
            // Dark mode flips the neutral scale: backgrounds come from the darkest grays and
            // primary text from the lightest.
            target["Bg-Primary"] = target[$"{Neutral}-950-Brush"];
            target["Bg-Secondary"] = target[$"{Neutral}-900-Brush"];
            target["Bg-Tertiary"] = target[$"{Neutral}-800-Brush"];
            target["Bg-Card"] = target[$"{Neutral}-800-Brush"];

            target["Text-Primary"] = target[$"{Neutral}-50-Brush"];
            target["Text-Secondary"] = target[$"{Neutral}-300-Brush"];
            target["Text-Tertiary"] = target[$"{Neutral}-400-Brush"];
            target["Text-Inverse"] = target[$"{Neutral}-900-Brush"];

            // Status text uses shade 300 here and 700 in light mode, matching ThemePalette's Text
            // properties.
            target["Text-Success"] = target[$"Success-300-Brush"];
            target["Text-Warning"] = target[$"Warning-300-Brush"];
            target["Text-Error"] = target[$"Error-300-Brush"];
            target["Text-Info"] = target[$"Info-300-Brush"];

            target["Border"] = target[$"{Neutral}-600-Brush"];
            target["Border-Light"] = target[$"{Neutral}-700-Brush"];
            return;
        }

        // One frozen white brush is shared by the light primary background, the card background
        // and the inverse text.
        SolidColorBrush white = new(Colors.White);
        if (white.CanFreeze) white.Freeze();
        target["Bg-Primary"] = white;
        target["Bg-Secondary"] = target[$"{Neutral}-50-Brush"];
        target["Bg-Tertiary"] = target[$"{Neutral}-100-Brush"];
        target["Bg-Card"] = white;

        target["Text-Primary"] = target[$"{Neutral}-900-Brush"];
        target["Text-Secondary"] = target[$"{Neutral}-600-Brush"];
        target["Text-Tertiary"] = target[$"{Neutral}-500-Brush"];
        target["Text-Inverse"] = white;

        target["Text-Success"] = target[$"Success-700-Brush"];
        target["Text-Warning"] = target[$"Warning-700-Brush"];
        target["Text-Error"] = target[$"Error-700-Brush"];
        target["Text-Info"] = target[$"Info-700-Brush"];

        target["Border"] = target[$"{Neutral}-300-Brush"];
        target["Border-Light"] = target[$"{Neutral}-200-Brush"];
    }

    /// <summary>映射 HandyControl 期望的资源键名 → Primary/Secondary 语义。</summary>
    private static void RegisterHandyControlAliases(ResourceDictionary target)
    {
        // These copy whatever object each semantic key holds at this moment, not a live link, so
        // they must run after RegisterSemanticMappings.
        target["RegionBrush"] = target["Bg-Secondary"];
        target["SecondaryRegionBrush"] = target["Bg-Tertiary"];
        target["BorderBrush"] = target["Border"];
        target["PrimaryTextBrush"] = target["Text-Primary"];
        target["SecondaryTextBrush"] = target["Text-Secondary"];
        target["TextIconBrush"] = target["Text-Inverse"];
        target["PrimaryBrush"] = target["Primary-500-Brush"];
        // This alias receives the Color stored under "Primary-800", not a brush.
        target["PrimaryColor"] = target["Primary-800"];
    }
}
