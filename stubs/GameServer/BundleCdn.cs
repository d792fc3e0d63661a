// Stands in for the game's CDN: the bundle data of the store build (cdn/bundledata/android), made once at start the
// way the project makes it. Each folder of the client's data linked into bundlesource/ (GameData/<Folder>) becomes one
// bundle basedata/gamedata/<folder>/<folder>_bundledata.mobile, the name under which the client looks a path up
// (EodBundleDownloadManager.GetUnityBundleName); Unity's build pipeline is not here, so the bundle is the engine
// stand-in's: a zip of the asset files. The update information and the bundle list are then written by the project's
// update tool (EditorResDepthData, under the folder and file names of UpdateToolMain) as its first version writes them.
using System;
using System.IO;
using System.IO.Compression;

namespace GameServer
{
    public static class BundleCdn
    {
        static readonly object once = new object();
        static bool made;

        public static void Make(string baseDirectory)
        {
            lock (once)
            {
                if (made) return;
                string platform = Path.Combine(baseDirectory, "cdn", "bundledata", "android");
                string main = Path.Combine(platform, "basedata", "gamedata");
                if (Directory.Exists(platform)) Directory.Delete(platform, true);
                foreach (var folder in Directory.GetDirectories(Path.Combine(baseDirectory, "bundlesource")))
                {
                    string name = Path.GetFileName(folder).ToLowerInvariant();
                    Directory.CreateDirectory(Path.Combine(main, name));
                    ZipFile.CreateFromDirectory(folder, Path.Combine(main, name, name + "_bundledata.mobile"));
                }
                var tool = new EditorResDepthData();
                string updateInfo = Path.Combine(platform, "bundleupdateinfo"), listInfo = Path.Combine(platform, "basedata", "bundlelistinfo");
                tool.Make_FirstBundleUpdateInfoFile(updateInfo, Path.Combine(updateInfo, "BundleUpdateInfo.txt"));
                tool.Make_FirstBundleListInfoFile(listInfo, Path.Combine(listInfo, "BuldleListInfo.txt"), main.Replace('\\', '/'), null);
                made = true;
            }
        }
    }
}
