// The project's test scene, built on a command-line option after the frame count:
//   --test-units [Name]   the object "TestManager" with its EodTestManager and every EodTest* unit on an inactive child object
//                         (the manager activates each in turn), or the named unit only (its startTestUnit with
//                         onlyTestStartTestUnit), loaded beside the game's first scene once the game has booted (tables
//                         loaded, network ready: the login scene), as the units' code expects; each unit's values left empty, as its code
//                         defaults them, but for those of Values (a tester's inspector values). The run ends when the units have.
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
        "EodTestResetGuardianSkillEnhancement.forceSetupGuardianLevel=10",
    };

    public static void Build(string[] args)
    {
        int at = Array.IndexOf(args, "--test-units");
        if (at >= 0) Units = TestUnits(at + 1 < args.Length && !args[at + 1].StartsWith("--") ? args[at + 1] : null);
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
            if (manager.testUnits.All(u => u.Complete || !u.WillBeTest || (manager.onlyTestStartTestUnit && u != manager.startTestUnit))) Application.Quit();
        }
    }

    // At the end of a run: each unit's end (complete, stopped at a step, or not reached).
    public static void Report()
    {
        if (Units == null) return;
        foreach (var unit in Units.testUnits)
            Console.WriteLine("host: test unit {0}: {1}", unit.name, unit.Complete ? "complete" : unit.Stopped ? "stopped" : "not complete");
    }
}
