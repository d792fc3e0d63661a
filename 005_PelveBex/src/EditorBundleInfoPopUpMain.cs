/*
 * Drives the pop-up that lists the bundle entries held in an EditorResDepthData for one folder at
 * a time. CreateBunldeListInfo stores the data and opens the pop-up only when entries exist. It
 * then fills the folder list and selects the first folder. Selecting a folder hides the folder
 * list, destroys the current rows and builds one EditorFileListItem per entry, each linked to the
 * shared file info box. Deleting an entry and saving go through this class, which rebuilds rows
 * afterwards. A toggle can hide rows whose update state is None.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class EditorBundleInfoPopUpMain : MonoBehaviour
{
    public UpdateToolMain m_ToolMain;
    public EditorBundleFolderMain m_BundleFolderMain;
    public EditorUpdateInfoBoxMain m_UpdateInfoBox;
    public EditorFileInfoBoxMain m_FileInfoBox;
    public EditorSystemPopUpMain m_SystemPopUp;

    public UIGrid m_UIGrid;
    public UIScrollBar m_UIScrollBar;

    public UILabel m_AccessVersionLabel;
    public UILabel m_FileCountLabel;
    public UILabel m_BundleFolderChangeLabel;

    public GameObject m_ListItemRes;
    public UIToggle m_ToggleListFilter;

    private EditorResDepthData m_ResDepthData;

    private List<GameObject> m_ListUpdateFile = new List<GameObject>();

    /// <summary>
    /// The pop-up starts hidden and is shown only by CreateBunldeListInfo when it finds entries.
    /// </summary>
    public void Awake()
    {
        this.gameObject.SetActive(false);
    }

    public void Click_SaveUpdateInfo()
    {

        m_SystemPopUp.ShowSystemPopUp(OnSaveUpdateInfo, null);
    }

    /// <summary>
    /// This runs as the confirmation callback. It writes the list file, saves the hash list and
    /// then reloads it. It then clears and hides this pop-up before the tool reloads the list info,
    /// so the next display is built from the saved state.
    /// </summary>
    private void OnSaveUpdateInfo()
    {
        m_ResDepthData.Save_NowBundleListDataToFile(m_ToolMain.m_strWriterBundleListFolderPath, m_ToolMain.m_strWriterBundleListFileAllName);
        m_ToolMain.SaveBundleHashInfoList();
        m_ToolMain.LoadBundleHashInfoList();
        ClearListInfo();
        m_ToolMain.LoadBundleListInfo();
    }

    private void ClearListItemObj()
    {
        for (int iLoop = 0; iLoop < m_ListUpdateFile.Count; ++iLoop)
        {
            Destroy(m_ListUpdateFile[iLoop]);
        }

        m_ListUpdateFile.Clear();
    }

    public void ClearListInfo()
    {
        ClearListItemObj();

        m_FileCountLabel.text = null;
        m_AccessVersionLabel.text = null;

        m_UIGrid.repositionNow = true;

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The row is tracked as soon as it exists, even without an EditorFileListItem component, so
    /// ClearListItemObj still destroys it.
    /// </summary>
    public void AddNowBudleInfoList(int iIndex, int iChildIndex, int iChildMaxCount, EodBundleListInfo fileInfo)
    {
        GameObject goListItem = null;
        goListItem = NGUITools.AddChild(m_UIGrid.gameObject, m_ListItemRes);
        if (goListItem != null)
        {
            this.m_ListUpdateFile.Add(goListItem);

            EditorFileListItem tmpListItem = goListItem.GetComponent<EditorFileListItem>();
            if (tmpListItem != null)
            {
                tmpListItem.m_UpdateFileInfoBox = m_FileInfoBox;
                tmpListItem.SetFileListData(iIndex, iChildIndex, iChildMaxCount, fileInfo, m_ResDepthData);
            }
        }

        this.m_UIGrid.repositionNow = true;
    }

    /// <summary>
    /// With zero entries the pop-up is hidden and nothing is built. Otherwise the folder list is
    /// filled and the first folder selected before the labels are set.
    /// </summary>
    public void CreateBunldeListInfo(EditorResDepthData resDepthData)
    {
        this.m_ResDepthData = resDepthData;

        int iFileCount = this.m_ResDepthData.NowBundleListInfoCount;

        if (iFileCount > 0)
            this.gameObject.SetActive(true);
        else
        {
            this.gameObject.SetActive(false);
            return;
        }

        SetFirstBundleList();
        ResetBundleAccessVersion();

        m_FileCountLabel.text = string.Format("Bundle Info Count : {0}", iFileCount);
    }

    /// <summary>
    /// Rows get a zero-based index and a one-based position within the folder. For three entries
    /// the indexes are 0, 1, 2, the positions are 1, 2, 3 and the count is 3. The filter toggle is
    /// applied again after the build so that new rows match it.
    /// </summary>
    public void CreateList(string strBundlePath)
    {
        List<EodBundleListInfo> resultList = this.m_ResDepthData.FindNowBundleInfo(strBundlePath);

        int iCount = resultList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            EodBundleListInfo TMP_fileInfo = resultList[i];
            this.AddNowBudleInfoList(i, i + 1, iCount, TMP_fileInfo);
        }

        ClickListFilter();
    }
    /// <summary>
    /// The folder's rows are rebuilt before the delete. After the delete the folder is queried
    /// again: remaining entries rebuild the rows, while an empty folder rebuilds the whole folder
    /// list from its first key.
    /// </summary>
    public void DeleteBundleListInfo(string strBundlePath, string strBundleName)
    {
        SetChangeBundleFolder(strBundlePath);

        m_ResDepthData.DelNowBundleInfo(strBundlePath, strBundleName);

        List<EodBundleListInfo> resultList = this.m_ResDepthData.FindNowBundleInfo(strBundlePath);

        if (resultList != null && resultList.Count > 0)
        {
            ClearListItemObj();
            CreateList(strBundlePath);
        }
        else
        {
            SetFirstBundleList();
        }
        
    }

    public void ResetBundleAccessVersion()
    {
        this.m_AccessVersionLabel.text = "Access Version : " + this.m_ResDepthData.GetBundleUpdateInfo().AccessVersion;
    }

    public void SetChangeBundleFolder(string strBundlePath)
    {
        this.m_BundleFolderMain.gameObject.SetActive(false);
        this.m_BundleFolderChangeLabel.text = strBundlePath;
        this.m_UIScrollBar.value = 0f;

        ClearListItemObj();

        this.CreateList(strBundlePath);
    }

    public void SetBundleFolderChangeTitle(string strBundlePath)
    {
        this.m_BundleFolderChangeLabel.text = strBundlePath;
    }

    /// <summary>
    /// Each key from the enumerator becomes a folder entry, and the first key is remembered and
    /// selected. With no keys, null is passed to SetChangeBundleFolder.
    /// </summary>
    public void SetFirstBundleList()
    {

        bool isFlag = true;
        string strFirstBundle = null;

        m_BundleFolderMain.ClearListItem();

        IDictionaryEnumerator enumerator = this.m_ResDepthData.GetNowBundleListEnumerator();
        while (enumerator.MoveNext())
        {
            object key = enumerator.Key;
            m_BundleFolderMain.AddBundleFolderListItem(key.ToString());

            if (isFlag)
            {
                isFlag = false;
                strFirstBundle = key.ToString();
            }
        }

        SetChangeBundleFolder(strFirstBundle);
    }

    public void ShowBundleUpdateInfo()
    {
        m_UpdateInfoBox.gameObject.SetActive(true);

        m_UpdateInfoBox.SetFileInfoData(m_ResDepthData);
    }

    public void ClickListFilter()
    {
        ShowOnlyUpdated(m_ToggleListFilter.value);
    }

    /// <summary>
    /// When filtering, a row without a component or entry keeps its current active state. Other
    /// rows stay visible only if their state is not None. Reposition runs at once, unlike the flag
    /// used elsewhere, and the scroll bar goes back to the start.
    /// </summary>
    private void ShowOnlyUpdated(bool isUpdateOnly)
    {
        foreach(GameObject gObj in m_ListUpdateFile)
        {
            if(isUpdateOnly)
            {
                EditorFileListItem ItemInfo = gObj.GetComponent<EditorFileListItem>();
                if(ItemInfo != null && ItemInfo.BundleFileInfo != null)
                {
                    bool isShow = ItemInfo.BundleFileInfo.UpdateState != eBundleUpdateState.None;
                    gObj.SetActive(isShow);
                }
            }
            else
            {
                gObj.SetActive(true);
            }
        }

        m_UIGrid.Reposition();
        m_UIScrollBar.value = 0f;
    }
}
