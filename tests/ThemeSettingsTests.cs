using Xunit;
using ZALVIREX.Resources.Services;

namespace ZALVIREX.Resources.Tests;

/// <summary>
/// AppDataFolders resolves each folder once per process and ThemeManager reads its file in its
/// static initialiser, so the folders are laid out, under a fresh temporary root, before either
/// class is touched, and every test that uses them stays in this class.
/// </summary>
public class ThemeSettingsTests
{
    private static readonly string Root = Path.Combine(Path.GetTempPath(), "topmatrix-tests-" + Guid.NewGuid().ToString("N"));
    private static readonly string LocalRoot = Path.Combine(Root, "local");
    private static readonly string RoamingRoot = Path.Combine(Root, "roaming");

    static ThemeSettingsTests()
    {
        // A WPF Application registers the pack scheme at start; ThemeManager's URIs need it.
        UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", LocalRoot);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", RoamingRoot);

        // Local: only the legacy folder, holding the persisted theme and a file in a subfolder.
        Directory.CreateDirectory(Path.Combine(LocalRoot, "ZALVIREX", "sub"));
        File.WriteAllText(Path.Combine(LocalRoot, "ZALVIREX", "theme.settings"), "  DARK\n");
        File.WriteAllText(Path.Combine(LocalRoot, "ZALVIREX", "sub", "data.txt"), "kept");

        // Roaming: both folders exist, so the new one wins and nothing is copied.
        Directory.CreateDirectory(Path.Combine(RoamingRoot, "ZALVIREX"));
        File.WriteAllText(Path.Combine(RoamingRoot, "ZALVIREX", "legacy.txt"), "old");
        Directory.CreateDirectory(Path.Combine(RoamingRoot, "TopMatrix"));
    }

    [Fact]
    public void LegacyFolderIsCopiedUnlessTheNewOneExists()
    {
        string local = Path.Combine(LocalRoot, "TopMatrix");
        Assert.Equal(local, AppDataFolders.Local);
        Assert.Equal("kept", File.ReadAllText(Path.Combine(local, "sub", "data.txt")));
        Assert.True(File.Exists(Path.Combine(LocalRoot, "ZALVIREX", "sub", "data.txt")));

        string roaming = Path.Combine(RoamingRoot, "TopMatrix");
        Assert.Equal(roaming, AppDataFolders.Roaming);
        Assert.False(File.Exists(Path.Combine(roaming, "legacy.txt")));
    }

    [Fact]
    public void ThemeIsReadBackPersistedAndAnnouncedOncePerChange()
    {
        string settings = Path.Combine(LocalRoot, "TopMatrix", "theme.settings");
        int changes = 0;
        ThemeManager.ThemeChanged += () => changes++;

        Assert.True(ThemeManager.IsDark);

        ThemeManager.ToggleTheme();
        Assert.False(ThemeManager.IsDark);
        Assert.Equal("light", File.ReadAllText(settings));
        Assert.Equal(1, changes);

        ThemeManager.SetTheme(false);
        Assert.Equal(1, changes);

        ThemeManager.SetTheme(true);
        Assert.True(ThemeManager.IsDark);
        Assert.Equal("dark", File.ReadAllText(settings));
        Assert.Equal(2, changes);

        // A write that fails is swallowed: the switch and the event still happen.
        File.Delete(settings);
        Directory.CreateDirectory(settings);
        ThemeManager.ToggleTheme();
        Assert.False(ThemeManager.IsDark);
        Assert.Equal(3, changes);
    }
}
