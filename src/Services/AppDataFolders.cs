/*
 * Resolves the per-user roaming and local data folders, each computed once on first use. The new
 * folder name is preferred. When only the legacy-named folder exists, its tree is copied into a
 * uniquely named temporary sibling and then moved into place, so the new name appears only after
 * the copy completes. If that fails, the legacy path is returned, unless the new folder exists by
 * then.
 */
namespace ZALVIREX.Resources.Services;

/// <summary>
/// 集中维护 ZALVIREX 在 AppData 下的持久化目录，迁移旧目录名 ZALVIREX 到 TopMatrix。
/// </summary>
public static class AppDataFolders
{
    private const string FolderName = "TopMatrix";
    private const string LegacyFolderName = "ZALVIREX";
    private static readonly Lazy<string> RoamingFolder = new(() => Resolve(Environment.SpecialFolder.ApplicationData));
    private static readonly Lazy<string> LocalFolder = new(() => Resolve(Environment.SpecialFolder.LocalApplicationData));

    public static string Roaming => RoamingFolder.Value;
    public static string Local => LocalFolder.Value;

    private static string Resolve(Environment.SpecialFolder root)
    {
        string rootPath = Environment.GetFolderPath(root);
        string folder = Path.Combine(rootPath, FolderName);
        string legacyFolder = Path.Combine(rootPath, LegacyFolderName);

        // An existing new folder wins even when a legacy one remains; when neither exists, the new
        // path is returned without creating it.
        if (Directory.Exists(folder) || !Directory.Exists(legacyFolder))
            return folder;

        return TryCopyLegacyFolder(legacyFolder, folder) ? folder : legacyFolder;
    }

    private static bool TryCopyLegacyFolder(string legacyFolder, string folder)
    {
        string temp = folder + ".tmp-" + Guid.NewGuid().ToString("N");
        try
        {
            CopyDirectory(legacyFolder, temp);
            Directory.Move(temp, folder);
            return true;
        }
        catch
        {
            try
            {
                if (Directory.Exists(temp))
                    Directory.Delete(temp, true);
            }
            catch
            {
            }

            return Directory.Exists(folder);
        }
    }

    private static void CopyDirectory(string source, string target)
    {
        Directory.CreateDirectory(target);

        foreach (string file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));

        foreach (string dir in Directory.GetDirectories(source))
            CopyDirectory(dir, Path.Combine(target, Path.GetFileName(dir)));
    }
}
