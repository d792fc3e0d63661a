/*
 * On a ContentsGo event, places a chain of direction-arrow effects from the entity toward the
 * target waypoint. The route is the corners of a navmesh path, or a straight line from the entity
 * to the waypoint when no path is found. Each segment is walked one unit at a time; each step is
 * snapped to land, faced toward the next step and linked to the previous arrow in both directions.
 * Each arrow is added to the map's effect objects under its EtcRoot.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodEntityLobbyNavyDirection : EodEntityComponent
{
	/// <summary>
	/// Reused for every request and filled by IsReachableDestination before its corners are read.
	/// </summary>
	private NavMeshPath path;
	private Transform cachedTransform;

	public EodEntityLobbyNavyDirection()
	{

	}
	
	protected override void Awake()
	{
		base.Awake();
		
		cachedTransform = transform;
		path = new NavMeshPath();

		// event.
		eventManager.Register<ContentsGo>(OnContentsGo);
	}

	public void Start()
    {
    }
    
    public void Update()
    {
    }
    
    protected override void OnDestroy()
    {
    	base.OnDestroy();

		eventManager.Unregister<ContentsGo>(OnContentsGo);
	}
	
	private bool IsReachableDestination(Vector3 position)
	{
		return NavMesh.CalculatePath (cachedTransform.position, position, NavMesh.AllAreas, path);
	}

	private void OnContentsGo(ContentsGo entityEvent)
	{
		EodWayPoint.eType target = EodWayPoint.eType.None;
		target = entityEvent.type;
		WayPointData wayPoint = EodPathManager.Get.GetWaypoint (target);
		if(wayPoint != null)
		{			


			// 목적지에 도착하기 위해서 이동해야할 길을 얻어온다.
			Vector3 tempPoint = Vector3.zero;
			Vector3 tempDir = Vector3.zero;
			Vector3 tempNowPoint = Vector3.zero;
			Vector3 tempTerrainPos = Vector3.zero;
			Vector3 navyEctDir = Vector3.zero;

			List<Vector3> ePathPoint = new List<Vector3>();
			if(IsReachableDestination(wayPoint.NowPosition) == true)
			{
				foreach( Vector3 point in path.corners)
				{
					ePathPoint.Add (point);
				}

			}else{
				ePathPoint.Add (cachedTransform.position);
				ePathPoint.Add (wayPoint.NowPosition);
			}

			tempPoint = ePathPoint[0];
			EodNavyDirection oldDirectList = null;
			int iPathArrayNum = 0;
			// The first point is only the start. Segment length is truncated, so a 3.7 unit
			// segment gives steps 0 to 2, and tempPoint moves 3 units along it rather than to the
			// corner. On the first segment steps 0 to 2 are skipped, keeping arrows off the
			// player. Steps inside the waypoint's arrival area, or where no land is found, get no
			// arrow.
			foreach(Vector3 point in ePathPoint)
			{
				//임시로 생성 시킨 동일 점 좌표 스kip
				if(iPathArrayNum == 0)
				{
					iPathArrayNum++;
				}else{

					tempDir = point - tempPoint;
					int length = (int)tempDir.magnitude;

					// 방향 가능 수치 scale보다 작을경우 스김.
					if(length < 1.0f)
					{
						iPathArrayNum++;
						tempPoint = point;
					}else{

						tempDir.Normalize ();
						for(int i = 0; i < length; i++)
						{
							if(iPathArrayNum == 1 && i <= 2)
							{
								continue;
							}

							tempNowPoint = tempPoint + (tempDir * i);
							if(wayPoint.IsArrived(tempNowPoint))
							{
								continue;
							}

							tempTerrainPos = tempNowPoint;

							if(EodMap.TryGetLandPosition(ref tempTerrainPos))
							{ 
								// Facing is the snapped point one unit further on minus this
								// snapped point, so arrows follow slopes.
								navyEctDir = tempNowPoint + tempDir;
								EodMap.TryGetLandPosition(ref navyEctDir);
								Vector3 navyEctDirCacl = (navyEctDir - tempTerrainPos);
								navyEctDirCacl.Normalize();

								GameObject directingEct = EodResourceManager.Get.LoadGameData("GameData/Effect/NavyDirect/NavyDirection", 0);
								EodNavyDirection newNavy = directingEct.GetComponent<EodNavyDirection>();
								if(oldDirectList != null) { 
									oldDirectList.SetEodNextNavy(newNavy);
								}

								newNavy.SetEodOldNavy(oldDirectList);

								EodSceneManager.Get.CurrentScene.GetMap().AddEctObject(directingEct);
								directingEct.transform.parent = EodSceneManager.Get.CurrentScene.GetMap().EtcRoot();
								directingEct.transform.position = tempTerrainPos;
								directingEct.transform.forward = navyEctDirCacl;

								oldDirectList = newNavy;
							}
						}

						tempPoint += (tempDir * length);
						iPathArrayNum++;
					}
				}
			}

		} // if(wayPoint != null)

	}//OnContentsGo

	
}
