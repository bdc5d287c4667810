/*
 * Hands out frozen solid-color brushes for a palette name and shade level, generating each one on
 * first request and caching it under a key that includes the current theme. Only Primary and
 * Secondary take different base colors per theme. The other names share one base color, and
 * unknown names fall back to transparent before shading.
 */
using System.Windows.Media;
using ZALVIREX.Resources.Helpers;

namespace ZALVIREX.Resources.Services;

/// <summary>
/// 新色板色阶入口，推荐用法：
/// - 代码中需要纯色 Brush：<c>ThemePalette.Get("Primary", 500)</c>（根据当前主题反映）。
/// - XAML 中推荐直接引用 <c>{DynamicResource Primary-500-Brush}</c>，主题切换自动生效。
/// - 暗色下前景色自动切换为浅色（700 → 300）。
/// </summary>
public static class ThemePalette
{
    /// <summary>
    /// Entries are never removed; switching back to a theme reuses its earlier brushes because the
    /// theme is part of the key.
    /// </summary>
    private static readonly Dictionary<string, Brush> Cache = new();

    /// <summary>按色阶返回冻结的画刷实例。</summary>
    public static Brush Get(string name, int level)
    {
        // For example, Get("Primary", 500) in dark mode uses the key "Primary-500-Brush-dark",
        // which is kept apart from the light entry.
        string key = $"{name}-{level}-Brush-{(ThemeManager.IsDark ? "dark" : "light")}";
        if (Cache.TryGetValue(key, out Brush? cached)) return cached;

        Color baseColor = ResolveBaseColor(name);
        SolidColorBrush brush = new(ColorShadeGenerator.GetShade(baseColor, level));
        // Freezing makes the cached brush unmodifiable, so every caller can share the same
        // instance.
        if (brush.CanFreeze) brush.Freeze();
        Cache[key] = brush;
        return brush;
    }

    public static Brush Success => Get("Success", 500);
    public static Brush Warning => Get("Warning", 500);
    public static Brush Error => Get("Error", 500);
    public static Brush Info => Get("Info", 500);
    public static Brush Gray => Get("Gray", 500);

    public static Brush Success100 => Get("Success", 100);
    public static Brush Warning100 => Get("Warning", 100);
    public static Brush Error100 => Get("Error", 100);
    public static Brush Primary100 => Get("Primary", 100);
    public static Brush Info100 => Get("Info", 100);

    public static Brush Success700 => Get("Success", 700);
    public static Brush Warning700 => Get("Warning", 700);
    public static Brush Error700 => Get("Error", 700);
    public static Brush Primary700 => Get("Primary", 700);
    public static Brush Info700 => Get("Info", 700);

    public static Brush Success300 => Get("Success", 300);
    public static Brush Warning300 => Get("Warning", 300);
    public static Brush Error300 => Get("Error", 300);
    public static Brush Info300 => Get("Info", 300);

    /// <summary>主题自适应前景色：亮色主题用 700，暗色主题用 300。</summary>
    public static Brush SuccessText => ThemeManager.IsDark ? Success300 : Success700;
    /// <summary>
    /// These read IsDark on each access, so a caller that re-reads the property, rather than
    /// keeping the returned brush, gets the current theme's shade.
    /// </summary>
    public static Brush WarningText => ThemeManager.IsDark ? Warning300 : Warning700;
    public static Brush ErrorText => ThemeManager.IsDark ? Error300 : Error700;
    public static Brush InfoText => ThemeManager.IsDark ? Info300 : Info700;

    private static Color ResolveBaseColor(string name) => name switch
    {
        "Primary" => ThemeManager.IsDark ? ThemeColors.Dark.Primary : ThemeColors.Light.Primary,
        "Secondary" => ThemeManager.IsDark ? ThemeColors.Dark.Secondary : ThemeColors.Light.Secondary,
        "Gray" => ThemeColors.Gray,
        "Success" => ThemeColors.Success,
        "Warning" => ThemeColors.Warning,
        "Error" => ThemeColors.Error,
        "Info" => ThemeColors.Info,
        _ => Colors.Transparent
    };
}
