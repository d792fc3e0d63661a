/*
 * Tests that the game's data tables load, from Resources or from parsed text, and answer lookups.
 * Each test gets a new inactive GameManager object, which the constructor installs as the
 * EodGameManager singleton and Dispose removes, so loaders that reach the resource manager find
 * one. Parse tests call each loader's non-public Parse by reflection and collect rows through the
 * callback given to the loader's constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using PelveBex.EvilOfDarkness.Encrypt;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DatascriptTests : IDisposable
    {
        /// <summary>
        /// Wide enough to reach private instance and static fields and methods, which the tests set
        /// or call by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Prefix joined with a table name to form the path handed to the tables' load methods.
        /// </summary>
        const string Scripts = "GameData/GameDatascript/";
        /// <summary>
        /// On-disk folder holding the encrypted .bytes files, with their .scsv sources in its
        /// Source subfolder.
        /// </summary>
        static readonly string Folder = Path.Combine(Application.dataPath, "Resources", "GameData", "GameDatascript");
        readonly GameObject owner;

        // The loaders reach the resources through EodGameManager.Get.ResourceManager: an inactive owner
        // holds both managers without running the game's start.
        public DatascriptTests()
        {
            owner = new GameObject("GameManager");
            owner.SetActive(false);
            var manager = owner.AddComponent<EodGameManager>();
            // The resource manager goes into the private field before the singleton is set, so the
            // manager already has it when other code can see the manager.
            typeof(EodGameManager).GetField("resourceManager", Any).SetValue(manager, owner.AddComponent<EodResourceManager>());
            typeof(EodGameManager).GetField("singleton", Any).SetValue(null, manager);
        }

        public void Dispose()
        {
            // The singleton is cleared before the object is destroyed, so no later test reaches
            // the destroyed manager through it.
            typeof(EodGameManager).GetField("singleton", Any).SetValue(null, null);
            UnityEngine.Object.DestroyImmediate(owner);
        }

        static void Parse(LoaderScsv loader, string text)
        {
            // Unwrapping TargetInvocationException lets a test see the loader's own exception type
            // instead of the reflection wrapper.
            try { typeof(LoaderScsv).GetMethod("Parse", Any).Invoke(loader, new object[] { text }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        [Fact]
        public void TextTableLoadsFromResourcesAndAnswersByLanguage()
        {
            var table = new TextDataTable();
            table.LoadFromResources(Scripts + "TextCommon");
            Assert.Equal("The data could not be downloaded. Download again?", table.GetSelectLanguage(301, 1));
            // An unknown key gives an empty string rather than an exception.
            Assert.Equal(string.Empty, table.GetSelectLanguage(12345, 1));
        }

        [Fact]
        public void UiTableLoadsThroughTheResourceManager()
        {
            var table = new PelveBex.EvilOfDarkness.GameDatascript.UITable();
            table.Load(Scripts + "UI");
            Assert.Equal("Intro/Intro", table.GetData("Intro").resourcePath);
            Assert.True(table.GetData("Loading").dontDestroy);
        }

        [Fact]
        public void MissingResourceLeavesTheTableEmpty()
        {
            var table = new TextDataTable();
            table.LoadFromResources(Scripts + "NoSuchTable");
            Assert.Equal(0, table.Count);
        }

        [Fact]
        public void BlankRowsAreSkippedAndNoDataCellsAreEmpty()
        {
            var rows = new List<TextData>();
            // Row 7 keeps its English cell "Seven" and its "NoData" Korean cell becomes empty. The
            // blank line yields no row, so two rows load.
            Parse(new TextDataLoaderScsv(c => rows.AddRange(c)), "7;NoData;Seven;x\r\n\r\n8;A;B;C\r\n");
            Assert.Equal(2, rows.Count);
            Assert.Equal(string.Empty, rows[0].textKorean);
            Assert.Equal("Seven", rows[0].textEnglish);
        }

        [Fact]
        public void ShortRowIsSkippedAfterItsCountCheck()
        {
            var rows = new List<TextData>();
            // "9;only two" has two cells, fewer than the four of a text row, so it is dropped and
            // only row 8 loads.
            Parse(new TextDataLoaderScsv(c => rows.AddRange(c)), "9;only two\r\n8;A;B;C\r\n");
            Assert.Equal(8, Assert.Single(rows).textKey);
        }

        [Fact]
        public void ShortStageRewardRowIsSkippedAndTheRowsAfterItLoad()
        {
            var rows = new List<StageReward>();
            Parse(new StageRewardLoaderScsv(c => rows.AddRange(c)), "10101;101\r\n10102;101;Berserker;1;1;151101001;1;1;100;Weapon;Normal\r\n");
            Assert.Equal(10102, Assert.Single(rows).rewardGeneralCode);
        }

        [Fact]
        public void EveryDataFileIsItsSourceEncrypted()
        {
            foreach (var source in Directory.GetFiles(Path.Combine(Folder, "Source"), "*.scsv"))
            {
                var bytes = File.ReadAllBytes(Path.Combine(Folder, Path.GetFileNameWithoutExtension(source) + ".bytes"));
                // Each .bytes file is paired with the source of the same base name and must
                // decrypt to that source's exact text.
                Assert.Equal(File.ReadAllText(source, Encoding.UTF8), Encoding.UTF8.GetString(AESEncrypt.Decrypt(bytes)));
            }
        }

        [Fact]
        public void DecimalCellsReadTheSameOnACommaDecimalDevice()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so this checks that "0.2" is read with a fixed
            // culture rather than the thread's. The finally block restores the thread's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var rows = new List<SkillEvent>();
                Parse(new SkillEventLoaderScsv(c => rows.AddRange(c)), "100100101;1;CreateProjectile;0.2;0.3;BerserkerSlash;0;0;NoData");
                Assert.Equal(0.2f, rows[0].unitList[0].skillEventStartTime);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void ExperienceAtTheLastRowsEndMapsToTheTopLevel()
        {
            var players = new PlayerLevelExperienceTable();
            players.Load(Scripts + "PlayerLevelExperience");
            // 5000 is the end of the last row's range and must map to the top level, 50, not fall
            // outside the table. For guardians, 200 maps to level 2 in the same way.
            Assert.Equal(50, players.GetAccumulateExperienceRangeData(5000).level);
            var guardians = new CharacterGuardianLevelTable();
            guardians.Load(Scripts + "CharacterGuardianLevel");
            Assert.Equal(2, guardians.GetAccumulateExperienceRangeData(200).guardianlevel);
        }

        [Fact]
        public void TwoUpgradeGroupsWithTheSameLevelsLoadAndTheFirstGroupAnswers()
        {
            var table = new ItemUpgradeTable();
            // Binding the table's own PostParse as the callback makes the parsed rows go into the
            // table as they would in a normal load.
            var postParse = (ItemUpgradeLoaderScsv.ParseCallback)typeof(ItemUpgradeTable).GetMethod("PostParse", Any).CreateDelegate(typeof(ItemUpgradeLoaderScsv.ParseCallback), table);
            // Groups 1 and 2 each have levels 1 and 2, with costs 10 and 20 in group 1 and 15 and
            // 30 in group 2. The table holds two entries, and lookups by level return group 1's
            // costs.
            Parse(new ItemUpgradeLoaderScsv(postParse), "1;1;100;2;1;1;1;10;0;0;0;0;0;0\r\n1;2;90;4;2;2;2;20;0;0;0;0;0;0\r\n2;1;100;3;2;2;2;15;0;0;0;0;0;0\r\n2;2;90;6;4;4;4;30;0;0;0;0;0;0\r\n");
            Assert.Equal(2, table.Count);
            Assert.Equal(new[] { 10, 20 }, new[] { table.GetData(1).upgradeCost, table.GetData(2).upgradeCost });
        }
    }
}
