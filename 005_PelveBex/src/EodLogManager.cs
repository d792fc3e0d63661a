/*
 * Collects log lines in a list and draws them with immediate-mode GUI, but only while the game
 * manager's LogBuildMode is on. LogToGUI appends a message tagged with the sender's type name and
 * moves the scroll position down. OnGUI draws the list as a scroll view over the top half of the
 * screen, with a toggle panel at the bottom-left. The "Cls" toggle only sets a flag, and Update
 * empties the list on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class EodLogManager : MonoBehaviour
{
	public static class GameObjectName
	{
		public const string Owner = "LogManager";
	}

	/// <summary>
	/// Set by the Cls toggle in OnGUI and cleared again in Update, so the list is emptied outside
	/// the GUI pass.
	/// </summary>
	bool m_bClearDropList = false;
	
	[SerializeField] 		GUISkin		m_LogSkin;
    
	/// <summary>
	/// Reused by SetRect for every area. Rect is a struct, so each caller gets its own copy.
	/// </summary>
	Rect m_rtGUI = new Rect();

	bool m_bShowListBox = true;
	Vector2 m_Vec2ListScrollPos = new Vector2(0.0f, 0.0f);
	List<EodLogMessage> m_ListLogMessage = new List<EodLogMessage>();

	public static EodLogManager Get
	{
		get
		{
			return EodGameManager.Get.LogManager;
		}
	}

	void Awake()
	{
	}

	public void Initialize()
	{
        this.m_ListLogMessage.Clear();
    }

	void Update()
	{
		if(m_bClearDropList) 
        { 
            m_bClearDropList = false; 
            m_ListLogMessage.Clear(); 
        }
    }

    void OnGUI()
	{		
		if(!EodGameManager.Get.LogBuildMode) return;
		
		if(m_bShowListBox)
		{
            GUI.SetNextControlName("ScrollView");
            GUILayout.BeginArea(SetRect(0, 0, Screen.width - 30, (int)(Screen.height * 0.5f)), string.Empty, "box");
			// Takes its style from the serialized skin's scrollView entry.
			m_Vec2ListScrollPos = GUILayout.BeginScrollView(m_Vec2ListScrollPos, m_LogSkin.scrollView); 
			GUILayout.BeginVertical();
			GUILayout.Width(Screen.width - 40);
		    for(int i = 0; i < m_ListLogMessage.Count; ++i)
		    {
				GUILayout.Label(m_ListLogMessage[i].ToStringData());
		    }

			GUILayout.EndVertical();

			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}

		// The panel is 160 wide while the list is shown and 56 while it is hidden.
		if(m_bShowListBox)
			GUILayout.BeginArea(SetRect(0, Screen.height - 60, 160, 60), string.Empty, "Box");	
		else
			GUILayout.BeginArea(SetRect(0, Screen.height - 60, 56, 60), string.Empty, "Box");

		GUILayout.BeginHorizontal();
		
		string strClick = m_bShowListBox ? "X" : "O";

		m_bShowListBox = GUILayout.Toggle(m_bShowListBox, strClick, "button", GUILayout.Width(50), GUILayout.Height(50));

		m_bClearDropList = GUILayout.Toggle(m_bClearDropList, "Cls", "button", GUILayout.Width(100), GUILayout.Height(50));

		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	Rect SetRect(int x, int y, int width, int height)
	{
		m_rtGUI.x = x;
		m_rtGUI.y = y;
		m_rtGUI.width = width;
		m_rtGUI.height = height;
		return m_rtGUI;
	}

    public void LogToGUI(string msg, object objData = null)
	{		
		if(EodGameManager.Get.LogBuildMode)
		{
            string strScriptName = null;
            
            // The source is the runtime type name of objData, or "--" when none is given.
            if(objData != null)
                strScriptName = objData.GetType().Name;
			else
				strScriptName = "--";

			m_ListLogMessage.Add(new EodLogMessage(msg, strScriptName));
            m_Vec2ListScrollPos.x = 0;
            // Scrolls far enough to show the newest entry, at 30 per message; 10 messages give y =
            // 300.
            m_Vec2ListScrollPos.y = m_ListLogMessage.Count * 30;			
		}
	}
}
