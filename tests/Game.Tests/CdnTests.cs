using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class CdnTests : RunningClient
    {
        const string BundlePath = "gamedatascript", BundleName = "gamedatascript_bundledata";

        // The store build started as the Host's download option starts it, on an empty cache, against the servers' stand-in.
        static EodBundleDownloadManager StartTheStoreBuild(bool emptyCache)
        {
            TakeDownTheWorld();
            PlayerLoop.QuitRequested = false;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "CdnTests");
            PlayerPrefs.Reload();
            new Thread(() => GameServer.Program.Main(new string[0])) { IsBackground = true }.Start();
            Program.Start(true);
            if (emptyCache) EodBundleDownloadManager.Get.CleanCache();
            return EodBundleDownloadManager.Get;
        }

        // The bundle as the client's registry file lists it.
        static bool Registered(EodBundleDownloadManager bundles) { return bundles.Load_RegistryBundleListFile() && bundles.Find_RegistryBundleListInfo(BundlePath, BundleName) != null; }

        // The boot scene reads the update information and the bundle list from the CDN, downloads the tables' bundle into the
        // cache, registers it and reads the tables from it; after a quit, the next start finds it registered and downloads nothing.
        [Fact]
        public void TheStoreBuildDownloadsTheTablesBundleOnceAndReadsTheTablesFromIt()
        {
            var bundles = StartTheStoreBuild(true);
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLogin));
            Assert.Equal(1, bundles.DownLoadBundleFileCount);
            string file = bundles.GetBundleFileSavePath(BundlePath, BundleName);
            Assert.True(Registered(bundles));
            Assert.Equal(((TextAsset)Resources.Load("GameData/GameDatascript/Item")).bytes, ((TextAsset)bundles.Load_ResourceFromCacheFile("GameData/GameDatascript/Item")).bytes);
            Assert.NotNull(EodGameDatascriptManager.Get.ItemTable.GetData(151101001));
            PlayerLoop.Quit();

            DateTime written = File.GetLastWriteTimeUtc(file);
            bundles = StartTheStoreBuild(false);
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLogin));
            Assert.Equal(0, bundles.DownLoadBundleFileCount);
            Assert.Equal(written, File.GetLastWriteTimeUtc(file));
        }

        // The CDN without the bundle for a moment: its download fails and the player is asked to download again; with the bundle
        // back, the player's OK downloads and registers it and the start goes on.
        [Fact]
        public void AFailedBundleDownloadIsOfferedAgainAndTheRetryCompletes()
        {
            var bundles = StartTheStoreBuild(true);
            string served = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cdn/bundledata/android/basedata/gamedata", BundlePath, BundleName + ".mobile");
            Assert.True(RunUntil(() => bundles.DownLoadBundleFileCount == 1)); // the list read, the download to start
            File.Move(served, served + ".away");
            try { Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton)); }
            finally { File.Move(served + ".away", served); }
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetSelectLanguage(301, 1), "The data could not be downloaded. Download again?");
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(301), EodUISystemMessage.Get.messageLabel.text);
            Assert.False(Registered(bundles));

            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLogin));
            Assert.True(Registered(bundles));
        }
    }
}
