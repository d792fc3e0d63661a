/*
 * Holds a list of path nodes and, on Awake, copies their world positions into PathData entries
 * that carry an arrived flag. PathList stays null when no nodes are assigned.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using PelveBex.EvilOfDarkness.Client;


public class EodPath : MonoBehaviour
{
    public List<EodPathNode> pathNodes;

    public EodPathNode GetNextNode(int sequence)
    {
        // Returns the first node in list order whose sequence exceeds the given one, not the
        // smallest such, so list order decides which node comes next; null past the end.
        return pathNodes.FirstOrDefault(node => node.sequence > sequence);
    }

    #region Property

    public List<PathData> PathList
    {
        get
        {
            return pathList;
        }
    }
    #endregion

    List<PathData> pathList;

    private void LoadPathList()
    {
        if (pathNodes == null || pathNodes.Count == 0)
        {
            return;
        }

        pathList = new List<PathData>();

        pathNodes.ForEach(node =>
        {
            PathData pathData = new PathData();
            pathData.position = node.transform.position;
            pathList.Add(pathData);
        });
    }

    void Awake()
    {
        LoadPathList();
    }
}

namespace PelveBex.EvilOfDarkness.Client
{
    public class PathData
    {
        public Vector3 position;

        public bool arrived;

        public void OnArrived()
        {
            arrived = true;
        }
    }
}
