/*
 * Tracks an entity's progress along a list of path nodes and reports which waypoint a position has
 * reached. Assigning PathList resets the node index to zero. CheckPathNode then moves the index
 * forward by one each time IsArrivedToTargetNode reports the current node reached, and
 * HasDestination, Destination and IsPathEnd all read that same index. The waypoint table is keyed
 * by waypoint type and is assigned separately through WaypointTable. InitAlivePointOutCheck scans
 * it and also drives the dungeon entrance indicator, while GetShowUICheck scans it without any UI
 * work. Both the path list and the table must be assigned before the members that read them are
 * used.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;

public sealed class EodPathManager : MonoBehaviour {
	//! Gameobject Name
	public static class GameObjectName {
		public const string Owner = "PathManager";
	}

	/// <summary>
	/// Nodes are consumed in list order; currentPathIndex counts the nodes already reached, so it
	/// runs from 0 up to pathList.Count.
	/// </summary>
	private List<PathData> pathList = null;
	private int currentPathIndex = 0;

	private Dictionary<EodWayPoint.eType,WayPointData> waypointTable = null;

	/// <summary>
	/// Slack added to the entity's Size when testing whether a node has been reached.
	/// </summary>
	public float arrivedAcceptableDistance = 1f;
	public float enemyIndicatorDistance = 7f;

	public static EodPathManager Get {
		get {
			return EodGameManager.Get.PathManager;
		}
	}

	/// <summary>
	/// Indexes the dictionary directly, so a type missing from the table throws
	/// KeyNotFoundException instead of returning null.
	/// </summary>
	public WayPointData GetWaypoint(EodWayPoint.eType type)
	{
		return waypointTable[type];
	}

	/// <summary>
	/// Returns the first reached waypoint whose indicator could be handled, or null. For a reached
	/// waypoint the indicator is requested. If it is hidden, the listed types show it and set its
	/// mode; if it is already shown, those types are only returned. Either branch ends the scan,
	/// even for a type outside the switch, which leaves the result null. Only a null indicator lets
	/// the loop go on to the next waypoint.
	/// </summary>
	public WayPointData InitAlivePointOutCheck(Vector3 currentPosiion)
	{
        WayPointData result = null;
		
		foreach(var waypoint in waypointTable.Values)
		{
			if(waypoint.IsArrived(currentPosiion))
			{
				var indicator = EodUIManager.Get.GenerateUIUnit("DungeonEntrance", null) as EodUIDungeonEntrance;
				if(indicator && false == indicator.Visible)
				{
                    // Each waypoint type selects one in-game mode, e.g. RaidDungeon sets
                    // MarathonDungeon and Guild sets GuildDungeon.
                    switch (waypoint.type)
                    {
                        case EodWayPoint.eType.Dungeon:
                            result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.StageDungeon);
                            break;

                        case EodWayPoint.eType.WeeklyDungeon:
                            result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.WeeklyDungeon);
                            break;

                        case EodWayPoint.eType.RiftDungeon:
                            result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.RiftDungeon);
                            break;
						case EodWayPoint.eType.TranscenedenceDungeon:
                            result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.TranscendenceDungeon);
						    break;
						case EodWayPoint.eType.Guild:
							result = waypoint;
							indicator.SetVisible(true);
							indicator.SetDungeonType(TableEnum.eInGameMode.GuildDungeon);
							break;
					
                            
				        case EodWayPoint.eType.PVP:
                            result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.PVP);
                            break;

                        case EodWayPoint.eType.Challenge:
                            result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.ChallengeMode);
							break;
                        case EodWayPoint.eType.RaidDungeon:
							result = waypoint;
                            indicator.SetVisible(true);
                            indicator.SetDungeonType(TableEnum.eInGameMode.MarathonDungeon);
							break;
					}
					// Exits the foreach, not only the switch, so at most one waypoint is handled
					// per call.
					break;
				}
				else if (indicator && true == indicator.Visible)
				{
					switch (waypoint.type)
                    {
                        case EodWayPoint.eType.Dungeon:
                        case EodWayPoint.eType.WeeklyDungeon:
                        case EodWayPoint.eType.RiftDungeon:
						case EodWayPoint.eType.TranscenedenceDungeon:
						case EodWayPoint.eType.Guild:
                        case EodWayPoint.eType.PVP:
                        case EodWayPoint.eType.Challenge:
                        case EodWayPoint.eType.RaidDungeon:
							result = waypoint;
							break;
					}
					break;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Returns the first reached waypoint of any type, in the dictionary's enumeration order,
	/// without touching the UI; null when no waypoint is reached.
	/// </summary>
	public WayPointData GetShowUICheck(Vector3 currentPosiion)
	{
		WayPointData result = null;
		var iter = waypointTable.GetEnumerator();
		while( iter.MoveNext() )
		{
			if(iter.Current.Value.IsArrived(currentPosiion))
			{
				result = iter.Current.Value;
				break;
			}
		}
		return result;
	}

    /// <summary>
    /// Moves forward at most one node per call, and stops once the index reaches Count; PathList
    /// must be set first.
    /// </summary>
    public void CheckPathNode(EodEntity entity)
    {
        if(currentPathIndex >= pathList.Count)
            return;

        if( IsArrivedToTargetNode( entity ) )
        {
            ++currentPathIndex;
        }
    }

    public List<PathData> PathList
    {
        set
        {
            pathList = value;
            // Restarting at zero keeps a new path from inheriting the previous path's progress.
            currentPathIndex = 0;
        }
    }

    /// <summary>
    /// False when no path is assigned or every node has been reached; the null check comes first so
    /// IsPathEnd never reads a null list.
    /// </summary>
    public bool HasDestination
    {
        get
        {
            if( null == pathList ) {
                return false;
            }

            if( currentPathIndex >= pathList.Count ) {
                return false;
            }

            return false == IsPathEnd;
        }
    }

    /// <summary>
    /// Valid only while HasDestination is true; at the path end the index equals Count and the
    /// indexer throws.
    /// </summary>
    public Vector3 Destination {
        get {
            return pathList[currentPathIndex].position;
        }
    }

    public bool IsPathEnd {
        get {
            return currentPathIndex >= pathList.Count ? true : false;
        }
    }

    public Dictionary<EodWayPoint.eType,WayPointData> WaypointTable
    {
        set
        {
            waypointTable = value;
        }
    }

    /// <summary>
    /// A node counts as reached if its arrived flag is already set, or if the entity is within
    /// arrivedAcceptableDistance plus its Size. Example: with the default 1 and Size 0.5, a
    /// distance of 1.4 counts as arrived and 1.6 does not.
    /// </summary>
    private bool IsArrivedToTargetNode( EodEntity entity )
    {
        var target = pathList[currentPathIndex];
        if( target.arrived ) {
            return true;
        }

        float distance = Vector3.Distance( target.position , entity.Position );
        if( distance <= arrivedAcceptableDistance + entity.Size ) {
            return true;
        }

        return false;
    }
}
