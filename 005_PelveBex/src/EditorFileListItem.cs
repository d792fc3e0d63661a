/*
 * One row in the bundle list that shows an entry's indexes, path, name, version and New or
 * Addition mark. The first entry of a folder has its position label drawn in green. A click opens
 * the shared file info box with this row's data and itself, so the box can call SetInfo after a
 * version change. BundleFileInfo exposes the entry for the update-only filter.
 */
using UnityEngine;

public class EditorFileListItem : MonoBehaviour
{
    public UILabel m_IndexLabel;
    public UILabel m_FolderFileIndexLabel;
    public UILabel m_FolderFileMaxCountLabel;
    public UILabel m_BundlePathLabel;
    public UILabel m_BundleNameLabel;
    public UILabel m_BundleVersionLabel;

    public GameObject m_NewInfoMark;
    public GameObject m_ModifiedInfoMark;

    [HideInInspector]
    public EditorFileInfoBoxMain m_UpdateFileInfoBox;

    private bool     IsFirstChild;
    private bool     IsNewBundleInfo;
    private bool     IsModified;

    private int m_Index;
    private int m_FolderFileIndex;
    private int m_FolderFileMaxCount;
    private EodBundleListInfo m_BundleFileInfo;

    private EditorResDepthData m_ResDepthData;

    public EodBundleListInfo BundleFileInfo
    {
        get
        {
            return m_BundleFileInfo;
        }
    }

    private void Awake()
    {
        // This needs a UIButton on the same object, since GetComponent's result is used without a
        // check.
        var eventList = this.gameObject.GetComponent<UIButton>().onClick;
        EventDelegate.Add(eventList, OnClick);
    }

    public void OnClick()
    {
        m_UpdateFileInfoBox.gameObject.SetActive(true);
        m_UpdateFileInfoBox.SetFileInfoData(m_Index, m_FolderFileIndex, m_FolderFileMaxCount, m_BundleFileInfo, this, m_ResDepthData);
    }

    public void SetFileListData(int iIndex, int iFolderFileIndex, int iFolderFileMaxCount, EodBundleListInfo fileInfo, EditorResDepthData depthData)
    {
        this.m_Index = iIndex;
        this.m_FolderFileIndex = iFolderFileIndex;
        this.m_FolderFileMaxCount = iFolderFileMaxCount;
        this.m_BundleFileInfo = fileInfo;
        this.m_ResDepthData = depthData;

        // These flags are only ever set to true, never cleared. Rows are created fresh on every
        // rebuild, so each row sets them once.
        if (iFolderFileIndex == 1)
            this.IsFirstChild = true;

        if (this.m_BundleFileInfo.UpdateState == eBundleUpdateState.New)
            this.IsNewBundleInfo = true;

        if (this.m_BundleFileInfo.UpdateState == eBundleUpdateState.Addition)
            this.IsModified = true;

        this.SetInfo();
    }

    public void SetInfo()
    {
        m_IndexLabel.text = m_Index.ToString();

        // A position of 1 marks the first entry in its folder, and its label turns green.
        if (IsFirstChild)
            this.m_FolderFileIndexLabel.color = Color.green;

        m_NewInfoMark.SetActive(IsNewBundleInfo);
        m_ModifiedInfoMark.SetActive(IsModified);

        m_FolderFileIndexLabel.text = string.Format("{0,3}", m_FolderFileIndex);
        m_FolderFileMaxCountLabel.text = string.Format("{0,3}", m_FolderFileMaxCount);

        m_BundlePathLabel.text = m_BundleFileInfo.BundlePath;
        m_BundleNameLabel.text = m_BundleFileInfo.BundleName;
        m_BundleVersionLabel.text = string.Format("{0,7}", m_BundleFileInfo.Version);
    }

}
