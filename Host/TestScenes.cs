// The project's test and tool scenes, each built beside the game's first scene on a command-line option after the frame count:
//   --test-units [Name]   the object "TestManager" with its EodTestManager and every EodTest* unit on an inactive child object
//                         (the manager activates each in turn), or the named unit only (its startTestUnit with
//                         onlyTestStartTestUnit), loaded beside the game's first scene once the game has booted (tables
//                         loaded, network ready: the login scene), as the units' code expects; each unit's values left empty, as its code
//                         defaults them, but for those of Values (a tester's inspector values). The run ends when the units have.
//   --update-tool [folder] the bundle tool (UpdateToolMain with its pop-ups, EditorResDepthData) on <folder>/bundledata/android,
//                         the folder standing for Unity's Assets folder (Application.dataPath while the tool wakes; by default
//                         the client's folder)
//   --bundle-download     the bundle download tester (MainControl, its cache cleaned at its start) with the game's bundle manager,
//                         the store build's download (NetBundleDown) from the CDN that the Host sets (the servers' stand-in), loaded
//                         once the game has booted
//   --atlas-viewer        the atlas viewer (EodTestUIBuilder, its corner template AtlasCorner and table TableAtlas) over Resources/Atlas
using System;
using System.Linq;
using UnityEngine;

public static class TestScenes
{
    public static EodTestManager Units;

    // "Unit.field=value" (a list: values parted by commas).
    static readonly string[] Values =
    {
        "EodTestAchievement.groupHigh=COUNT_SUM", "EodTestAchievement.groupMid=Group_1", "EodTestAchievement.groupLow=1", "EodTestAchievement.state=Succeeded",
        "EodTestAchievement.record=1", "EodTestEnhanceServant.setupType=ReplaceAll", "EodTestEnhanceServant.experienceItemCode=160001301",
        "EodTestEnhanceServant.experienceItemCount=10", "EodTestEnhanceServant.usingExperienceCount=1", "EodTestPromoteServant.setupType=ReplaceAll",
        "EodTestEquipUnequipServant.setupType=ReplaceAll", "EodTestGuardianSkillLevelup.forceSetupGuardianLevel=10",
        "EodTestResetGuardianSkillEnhancement.forceSetupGuardianLevel=10", "EodTestEquipUnequipAvatarItem.avatarItemCode=190101001",
        "EodTestEnhanceGuardianStone.guardianStoneCodes=170101001", "EodTestStageEnterAndResultNormal.targetStageInActNumber=1",
        "EodTestMission.missionCode=1101001", "EodTestMission.state=Succeeded", "EodTestMission.record=1", "EodTestResetSkillEnhancement.buySkillPoint=1",
        "EodTestEquipUnequipItem.generateItemCodes=151101002", "EodTestSellItem.generateItemCount=2", "EodTestComposeItem.generateGrade=Normal",
        "EodTestComposeItem.enhanceLevel=10", "EodTestStageEnterAndResultElite.targetStageInActNumber=1", "EodTestStageEnterAndResultRift.targetWaveLevel=1",
        "EodTestStageEnterAndResultTranscendence.targetStageLevel=1",
    };

    public static void Build(string[] args)
    {
        int at = Array.IndexOf(args, "--test-units");
        if (at >= 0) Units = TestUnits(at + 1 < args.Length && !args[at + 1].StartsWith("--") ? args[at + 1] : null);
        at = Array.IndexOf(args, "--update-tool");
        if (at >= 0) UpdateTool(at + 1 < args.Length && !args[at + 1].StartsWith("--") ? args[at + 1] : Application.dataPath);
        if (Array.IndexOf(args, "--bundle-download") >= 0) BundleDownload();
        if (Array.IndexOf(args, "--atlas-viewer") >= 0) AtlasViewer();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Report();
    }

    public static EodTestManager TestUnits(string only)
    {
        var root = new GameObject("TestManager");
        root.SetActive(false);
        var manager = root.AddComponent<EodTestManager>();
        manager.testUnits = typeof(EodTestBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(EodTestBase)) && !t.IsAbstract)
            .OrderBy(t => t.Name).Select(t =>
            {
                var unit = new GameObject(t.Name);
                unit.SetActive(false);
                unit.transform.SetParent(root.transform, false);
                return (EodTestBase)unit.AddComponent(t);
            }).ToArray();
        foreach (var line in Values)
        {
            int dot = line.IndexOf('.'), eq = line.IndexOf('=');
            var unit = manager.testUnits.First(u => u.name == line.Substring(0, dot));
            var field = unit.GetType().GetField(line.Substring(dot + 1, eq - dot - 1));
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            var values = line.Substring(eq + 1).Split(',').Select(v => type.IsEnum ? Enum.Parse(type, v) : Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            var array = Array.CreateInstance(type, values.Length);
            Array.Copy(values, array, values.Length);
            field.SetValue(unit, field.FieldType.IsArray ? array : values[0]);
        }
        if (only != null)
        {
            manager.startTestUnit = manager.testUnits.First(u => u.name == only);
            manager.onlyTestStartTestUnit = true;
        }
        root.AddComponent<UnitsEnd>();
        new GameObject("TestSceneLoad").AddComponent<SceneLoad>().scene = root;
        return manager;
    }

    // An object of the scene with its component: a root inactive until the scene is built, its children awaking with it.
    static T Add<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        if (parent == null) go.SetActive(false); else go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    // A list's row as the scene held it: active under the inactive holder, so each copy wakes with its button.
    static GameObject Template<T>(Transform holder, string name) where T : Component
    {
        var row = Add<T>(holder, name);
        row.gameObject.AddComponent<UIButton>();
        PlayerLoop.FillReferences(row);
        return row.gameObject;
    }

    public static UpdateToolMain UpdateTool(string folder)
    {
        var tool = Add<UpdateToolMain>(null, "UpdateTool");
        var t = tool.transform;
        var templates = new GameObject("Templates").transform;
        templates.SetParent(t, false);
        templates.gameObject.SetActive(false);
        var popUp = Add<EditorSystemPopUpMain>(t, "SystemPopUp");
        var list = Add<EditorBundleInfoPopUpMain>(t, "BundleInfoPopUp");
        var folders = Add<EditorBundleFolderMain>(t, "BundleFolder");
        var updateBox = Add<EditorUpdateInfoBoxMain>(t, "UpdateInfoBox");
        var fileBox = Add<EditorFileInfoBoxMain>(t, "FileInfoBox");
        tool.m_SystemPopUp = updateBox.m_SystemPopUp = fileBox.m_SystemPopUp = list.m_SystemPopUp = popUp;
        tool.m_BundleInfoInfoPopUp = folders.m_BundleInfoPopUp = updateBox.m_BundleInfoPopUp = fileBox.m_BundleInfoPopUp = list;
        tool.m_BundleFolderMain = list.m_BundleFolderMain = folders;
        list.m_UpdateInfoBox = updateBox;
        list.m_FileInfoBox = fileBox;
        list.m_ListItemRes = Template<EditorFileListItem>(templates, "FileListItem");
        folders.m_BundleFolderListItemObj = Template<EditorBundleFolderListItem>(templates, "BundleFolderListItem");
        foreach (var c in new Component[] { tool, popUp, list, folders, updateBox, fileBox }) PlayerLoop.FillReferences(c);
        popUp.gameObject.SetActive(false);
        updateBox.gameObject.SetActive(false);
        fileBox.gameObject.SetActive(false);
        updateBox.m_NewVersionFileFolder.items.Add(string.Empty); // the version data straight under the platform folder, where the CDN's path has it
        updateBox.m_NewVersionFileFolder.value = string.Empty;
        string assets = Application.dataPath;
        Application.dataPath = folder;
        tool.gameObject.SetActive(true);
        Application.dataPath = assets;
        return tool;
    }

    public static MainControl BundleDownload()
    {
        EodGameManager.Get.DataDownLoadType = eDataDownLoadType.NetBundleDown;
        var tester = Add<MainControl>(null, "BundleDownload");
        tester.BundleDownloadManager = EodGameManager.Get.BundleDownloadManager;
        tester.m_bCleanCache = true;
        PlayerLoop.FillReferences(tester);
        tester.m_SystemPopUp.gameObject.SetActive(false);
        tester.m_BundleListInfoBtn.SetActive(false); // each step's button shown once the step before has its result
        tester.m_BundleFilesBtn.SetActive(false);
        new GameObject("TestSceneLoad").AddComponent<SceneLoad>().scene = tester.gameObject;
        return tester;
    }

    public static EodTestUIBuilder AtlasViewer()
    {
        var builder = Add<EodTestUIBuilder>(null, "AtlasViewer");
        var templates = new GameObject("Templates").transform;
        templates.SetParent(builder.transform, false);
        templates.gameObject.SetActive(false);
        var corner = Add<EodTestAtlasCorner>(templates, "AtlasCorner");
        PlayerLoop.FillReferences(corner);
        builder.atlasUI = corner.gameObject;
        builder.table = Add<UITable>(builder.transform, "TableAtlas");
        builder.gameObject.SetActive(true);
        return builder;
    }

    sealed class SceneLoad : MonoBehaviour
    {
        public GameObject scene;

        void Update()
        {
            if (!(EodSceneManager.Get.CurrentScene is EodSceneLogin)) return;
            scene.SetActive(true);
            Destroy(gameObject);
        }
    }

    // The run ends once every unit the manager runs is complete.
    sealed class UnitsEnd : MonoBehaviour
    {
        void Update()
        {
            var manager = GetComponent<EodTestManager>();
            if (manager.testUnits.All(u => u.Complete || (manager.onlyTestStartTestUnit ? u != manager.startTestUnit : !u.WillBeTest))) Application.Quit();
        }
    }

    // At the end of a run: each unit's end (complete, stopped at a step, left out, or not reached).
    public static void Report()
    {
        if (Units == null) return;
        foreach (var unit in Units.testUnits)
            Console.WriteLine("host: test unit {0}: {1}", unit.name, unit.Complete ? "complete" : unit.Stopped ? "stopped" : !unit.WillBeTest && Units.startTestUnit != unit ? "left out" : "not complete");
    }
}
