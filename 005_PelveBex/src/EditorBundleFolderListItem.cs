/*
 * Shows one bundle folder path as a clickable list entry. SetData must run before any click,
 * because Awake hooks OnClick to the sibling UIButton and OnClick passes the stored path back to
 * the owning EditorBundleFolderMain through SelectBundleFolder.
 */
using UnityEngine;

public class EditorBundleFolderListItem : MonoBehaviour
{
	#region Variable


	#region Public    
	public UILabel m_FolderNameLabel; // 폴더 이름
	#endregion


	#region Private
	private EditorBundleFolderMain m_BundleFolderMain;
	private string m_strBundlePath;

	#endregion

	#endregion // Variable



	#region Function

	#region Public Function


	public void SetData(EditorBundleFolderMain bundleFolderMain, string strBundlePath)
	{
		m_BundleFolderMain = bundleFolderMain;
		m_strBundlePath = strBundlePath;

		// 현재 버튼에 경로 뿌려주기
		m_FolderNameLabel.text = strBundlePath;
	}

	#endregion //Public Function


	#region Private Function

	void OnClick()
	{
		m_BundleFolderMain.SelectBundleFolder(m_strBundlePath);
	}

	void Awake()
	{
		// 버튼 클릭 이벤트 등록
		var callbackList = this.gameObject.GetComponent<UIButton>().onClick;
		// Needs a UIButton on this same GameObject, or this line throws.
		EventDelegate.Add(callbackList, new EventDelegate.Callback(OnClick));
	}
	#endregion //private Function


	#endregion //Function
}
