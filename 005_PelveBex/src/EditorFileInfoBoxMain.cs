/*
 * Detail box for one bundle entry, filled by the row that was clicked and reused for every row. It
 * shows the entry's indexes, path, name, version and its New or Addition mark. It checks the typed
 * version against the entry's version on each edit. Change and Delete both go through the system
 * confirmation pop-up. A confirmed change writes the version into the shared entry object and
 * refreshes the row. A confirmed delete hands off to the bundle info pop-up, which rebuilds the
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EditorFileInfoBoxMain : MonoBehaviour
{
    public EditorSystemPopUpMain m_SystemPopUp;
    public EditorBundleInfoPopUpMain m_BundleInfoPopUp;
    public UIInput m_UIInput;
    public UILabel m_IndexLabel;
    public UILabel m_FolderFileIndexLabel;
    public UILabel m_FolderFileMaxCountLabel;
    public UILabel m_BundlePathLabel;
    public UILabel m_BundleNameLabel;
    public UILabel m_BundleVersionLabel;

    public UILabel m_MessageLabel;

    public GameObject m_NewInfoMark;
    public GameObject m_ModifiedInfoMark;

    private bool m_IsNewInfoMark;
    private bool m_IsModifiedMark;

    private EodBundleListInfo m_BundleFileInfo;
    private EditorFileListItem m_FileListItem;
    private EditorResDepthData m_ResDepthData;

    private int m_Index;
    private int m_FolderFileIndex;
    private int m_FolderFileMaxCount;

    private int m_iNowVersion;
    private string m_strMsg;


    /// <summary>
    /// Hooking onChange makes the message label follow every edit of the input.
    /// </summary>
    private void Awake()
    {
        List<EventDelegate> eventList = m_UIInput.onChange;
        EventDelegate.Add(eventList, OnChangeVersion);
    }

    /// <summary>
    /// CheckVersionValue fails only when no entry is set. The confirmation is offered even when the
    /// message reports an equal or smaller version.
    /// </summary>
    public void Click_ChangeBtn()
    {
        if (CheckVersionValue())
        {
            m_SystemPopUp.ShowSystemPopUp(OnChangeOk, null);
        }
    }

    public void Click_DeleteBtn()
    {
        if (m_BundleFileInfo == null)
            return;

        m_SystemPopUp.ShowSystemPopUp(OnDeleteOk, null);
    }

    public void Click_Cancel()
    {
        this.gameObject.SetActive(false);
    }

    public void OnChangeOk()
    {
        if (m_BundleFileInfo == null)
            return;

        // The entry object is the one the row holds, so the row's SetInfo shows the new version
        // right away.
        m_BundleFileInfo.Version = m_iNowVersion;
        this.m_FileListItem.SetInfo();

        this.gameObject.SetActive(false);
    }

    public void OnDeleteOk()
    {
        if (m_BundleFileInfo == null)
            return;

        m_BundleInfoPopUp.DeleteBundleListInfo(m_BundleFileInfo.BundlePath, m_BundleFileInfo.BundleName);

        this.gameObject.SetActive(false);
    }


    private void OnChangeVersion()
    {
        CheckVersionValue();
    }

    /// <summary>
    /// Input that fails to parse counts as 0. With a stored version of 5, "7" gives Success, "5"
    /// gives the equal message, and "abc" becomes 0 and gives the small message. The parsed value
    /// is kept for OnChangeOk.
    /// </summary>
    private bool CheckVersionValue()
    {
        if (m_BundleFileInfo == null)
            return false;

        this.m_iNowVersion = 0;
        if (Int32.TryParse(m_UIInput.value, out this.m_iNowVersion) == false)
            this.m_iNowVersion = 0;

        if (this.m_BundleFileInfo.Version < this.m_iNowVersion)
            this.m_strMsg = "Success";
        else if (this.m_BundleFileInfo.Version == this.m_iNowVersion)
            this.m_strMsg = string.Format("{0}", "The Version values are the equal !!");
        else
            this.m_strMsg = string.Format("{0}", "The Version value is small !!");

        m_MessageLabel.text = m_strMsg;

        return true;
    }

    public void SetFileInfoData(int iIndex, int iFolderFileIndex, int iFolderFileMaxCount, EodBundleListInfo fileInfo, EditorFileListItem listItem, EditorResDepthData depthData)
    {
        this.m_FileListItem = listItem;
        this.m_ResDepthData = depthData;

        this.m_Index = iIndex;
        this.m_FolderFileIndex = iFolderFileIndex;
        this.m_FolderFileMaxCount = iFolderFileMaxCount;
        this.m_BundleFileInfo = fileInfo;

        // Both marks are reset on each call because the same box is reused across rows.
        m_IsNewInfoMark = false;
        m_IsModifiedMark = false;
        if(fileInfo.UpdateState == eBundleUpdateState.New)
        {
            m_IsNewInfoMark = true;
        }
        if (fileInfo.UpdateState == eBundleUpdateState.Addition)
        {
            m_IsModifiedMark = true;
        }

        this.SetInfo();
    }

    private void SetInfo()
    {
        m_IndexLabel.text = m_Index.ToString();
        m_FolderFileIndexLabel.text = string.Format("{0,3}", m_FolderFileIndex);
        m_FolderFileMaxCountLabel.text = string.Format("{0,3}", m_FolderFileMaxCount);

        m_NewInfoMark.SetActive(m_IsNewInfoMark);
        m_ModifiedInfoMark.SetActive(m_IsModifiedMark);

        m_BundlePathLabel.text = m_BundleFileInfo.BundlePath;
        m_BundleNameLabel.text = m_BundleFileInfo.BundleName;
        m_BundleVersionLabel.text = string.Format("{0,7}", m_BundleFileInfo.Version);

        // The input starts at the access version from the update info, not at the entry's own
        // version.
        m_UIInput.value = m_ResDepthData.GetBundleUpdateInfo().AccessVersion.ToString();
    }

}
