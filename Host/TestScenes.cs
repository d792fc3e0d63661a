// The project's test scene, built on a command-line option after the frame count:
//   --test-units [Name]   the game's first scene and beside it the object "TestManager" with its EodTestManager and every
//                         EodTest* unit on an inactive child object (the manager activates each in turn), or the named unit
//                         only (its startTestUnit with onlyTestStartTestUnit); each unit's values as its Start defaults them.
using System;
using System.Linq;
using UnityEngine;

public static class TestScenes
{
    public static EodTestManager Units;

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
                var component = (EodTestBase)unit.AddComponent(t);
                PlayerLoop.FillReferences(component);
                return component;
            }).ToArray();
        if (only != null)
        {
            manager.startTestUnit = manager.testUnits.First(u => u.name == only);
            manager.onlyTestStartTestUnit = true;
        }
        root.AddComponent<UnitsEnd>();
        root.SetActive(true);
        return manager;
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
