/*
 * Shows one grid entry per bundle folder path and passes the chosen path on to the bundle info
 * pop-up. Each entry is built as a child of the grid from a template object. Entries are kept in a
 * list so that ClearListItem can destroy all of them. Every add or clear flags the grid to lay
 * itself out again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class EditorBundleFolderMain : MonoBehaviour
{
    public EditorBundleInfoPopUpMain m_BundleInfoPopUp;
    public UIGrid m_UIGrid;
    public GameObject m_BundleFolderListItemObj;

    private List<GameObject> m_ListBundleFolderListItem = new List<GameObject>();

    public void ClearListItem()
    {
        for (int iLoop = 0; iLoop < m_ListBundleFolderListItem.Count; ++iLoop)
        {
            Destroy(m_ListBundleFolderListItem[iLoop]);
        }

        m_ListBundleFolderListItem.Clear();

        m_UIGrid.repositionNow = true;

    }

    public void AddBundleFolderListItem(string strBundlePath)
    {
        GameObject goListItem = NGUITools.AddChild(m_UIGrid.gameObject, m_BundleFolderListItemObj);
        EditorBundleFolderListItem tmpListItem = goListItem.GetComponent<EditorBundleFolderListItem>();
        tmpListItem.SetData(this, strBundlePath);

        this.m_ListBundleFolderListItem.Add(goListItem);

        this.m_UIGrid.repositionNow = true;

    }

    public void SelectBundleFolder(string strBundlePath)
    {
        this.m_BundleInfoPopUp.SetChangeBundleFolder(strBundlePath);
    }

    /// <summary>
    /// The object is switched on first and then off again if the list is empty, so an empty folder
    /// list is never left on screen.
    /// </summary>
    public void ShowBundleFolderMain()
    {
        this.gameObject.SetActive(true);

        if (this.m_ListBundleFolderListItem.Count <= 0)
            this.gameObject.SetActive(false);

        this.m_UIGrid.repositionNow = true;

    }
}
