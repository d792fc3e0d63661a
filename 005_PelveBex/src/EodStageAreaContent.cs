/*
 * Stage area content that, on Awake, runs the base setup and then looks up its nodes, spawns,
 * triggers, camera configs, paths and way points. It counts as complete once every trigger reports
 * completion.
 */
using UnityEngine;

public class EodStageAreaContent : EodStageAreaContentBase {

    #region Overrides

    public override bool IsCompletedAllTriggers {
        get {
            // An empty trigger list counts as complete.
            foreach (EodTrigger trigger in triggers) {
                if (!trigger.IsTriggerCompleted) return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 현재 작동중인 트리거.
    /// </summary>
    public override EodTrigger PlayTrigger   
    {
        get {
            return playtrigger;
        }

        set {
            playtrigger = value;
        }
    }

    public override void Awake() {
        // The base Awake runs before any of the lookups.
        base.Awake();

        FindBaseNodes();
        FindPlayerSpawns();
        FindStageAreaTriggers();
        FindCameraTriggerConfigs();
        FindCameraConfig();

        FindStageAreaPaths();
        FindWayPoints();
    }
    #endregion
} 
