/*
 * On Awake, finds the area's child roots first, then gathers spawns, triggers, camera settings and
 * the guide path; waypoints are not collected here.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public class EodStageAreaContentTranscendence : EodStageAreaContentBase
{
    public override void Awake()
    {
        base.Awake();

        FindBaseNodes();
        FindPlayerSpawns();
        FindStageAreaTriggers();
        FindCameraTriggerConfigs();
        FindCameraConfig();
        FindStageAreaPaths();
    }
}
