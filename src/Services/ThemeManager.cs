/*
 * Holds the process-wide light/dark flag, which is read once from a settings file under the local
 * data folder and written back on each change. ApplyTo fills a dictionary with the current palette
 * and repoints its nested theme skin at the matching XAML. SetTheme only changes the flag, saves
 * it and raises ThemeChanged; it does not re-apply any dictionary itself.
 */
using System.IO;
using System.Windows;
using ZALVIREX.Resources.Helpers;

namespace ZALVIREX.Resources.Services;

/// <summary>
/// 主题管理器：切换 light/dark，维护 HandyControl 资源别名，并持久化到用户配置目录。
/// </summary>
public static class ThemeManager
{
    private static readonly Uri ThemeLightUri = new("pack://application:,,,/TopMatrix.Resources;component/Resources/Themes/ThemeLight.xaml");
    private static readonly Uri ThemeDarkUri = new("pack://application:,,,/TopMatrix.Resources;component/Resources/Themes/ThemeDark.xaml");
    private static readonly string SettingsDirectory = AppDataFolders.Local;
    /// <summary>
    /// Must stay declared above IsDark: static initializers run in text order, and
    /// LoadPersistedTheme reads this path.
    /// </summary>
    private static readonly string SettingsFile = Path.Combine(SettingsDirectory, "theme.settings");

    /// <summary>当前是否为暗色主题。</summary>
    public static bool IsDark { get; private set; } = LoadPersistedTheme();

    /// <summary>主题切换时触发，订阅方需清除各自缓存并按需重绘。</summary>
    public static event Action? ThemeChanged;

    /// <summary>将当前主题的色阶、语义映射、HC 别名应用到指定 ResourceDictionary。</summary>
    public static void ApplyTo(ResourceDictionary target)
    {
        if (target == null) return;
        ThemeShadeProvider.RegisterOn(target, IsDark);
        EnsureThemeSkin(target);
    }

    /// <summary>切换主题。</summary>
    public static void SetTheme(bool isDark)
    {
        // Setting the current value does nothing: no file is written and ThemeChanged is not
        // raised.
        if (IsDark == isDark) return;
        IsDark = isDark;
        PersistTheme(isDark);
        ThemeChanged?.Invoke();
    }

    public static void ToggleTheme() => SetTheme(!IsDark);

    private static void EnsureThemeSkin(ResourceDictionary target)
    {
        ResourceDictionary? themeSkin = FindThemeDictionary(target);
        if (themeSkin == null) return;

        Uri expectedSource = IsDark ? ThemeDarkUri : ThemeLightUri;
        // Assigning Source reloads the dictionary, so it is set only when it differs.
        if (themeSkin.Source == null || !themeSkin.Source.Equals(expectedSource))
            themeSkin.Source = expectedSource;
    }

    private static ResourceDictionary? FindThemeDictionary(ResourceDictionary root)
    {
        // Searches the merged dictionaries depth-first; the first one whose source contains either
        // theme file name wins, even if it is nested.
        foreach (ResourceDictionary dict in root.MergedDictionaries)
        {
            if (dict.Source != null)
            {
                string source = dict.Source.ToString();
                if (source.Contains("ThemeLight") || source.Contains("ThemeDark"))
                    return dict;
            }

            ResourceDictionary? found = FindThemeDictionary(dict);
            if (found != null) return found;
        }
        return null;
    }

    private static bool LoadPersistedTheme()
    {
        try
        {
            // Only a trimmed, case-insensitive "dark" selects dark; a missing file, any other text
            // or a read error gives light.
            return File.Exists(SettingsFile) && string.Equals(File.ReadAllText(SettingsFile).Trim(), "dark", StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            return false;
        }
    }

    private static void PersistTheme(bool isDark)
    {
        try
        {
            Directory.CreateDirectory(SettingsDirectory);
            // Write failures are swallowed, so the choice then lasts only for this run.
            File.WriteAllText(SettingsFile, isDark ? "dark" : "light");
        }
        catch
        {
        }
    }
}
