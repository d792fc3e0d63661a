/*
 * Acts as a retry timer for joining the chat channel. While m_checkSendChattingMasterPing is set,
 * Update adds frame time. Once the total reaches 10 seconds it is held at 10, and when the game is
 * in the Lobby state the timer resets and the current scene is asked to update its channel join.
 * Outside the Lobby the timer stays at 10, so the request fires on the first Lobby frame.
 */
using UnityEngine;

public sealed class EodUIChattingMasterPing : MonoBehaviour
{
    public bool m_checkConnectingMasterPing = true;
    public bool m_checkSendChattingMasterPing = false;
    public bool m_checkMasterPingSuccess = false;
    public float m_nowSendChattingMasterPingTime = 0;
    public float m_maxSendChattingMasterPingTime = 3f;

    void Awake()
    {
        Initialize();
    }
    
    void Start()
    {
    }
    
    void Update()
    {
        if (this.m_checkSendChattingMasterPing == true)
        {
            this.m_nowSendChattingMasterPingTime += Time.deltaTime;

            if (this.m_nowSendChattingMasterPingTime >= 10f)
            {
                // Holding the value at 10 keeps it from growing while the join waits for the Lobby
                // state.
                this.m_nowSendChattingMasterPingTime = 10f;

                if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
                {
                    this.m_nowSendChattingMasterPingTime = 0;
                    EodSceneManager.Get.CurrentScene.SetUpdateChannelJoin();
                }
            }
        }
    }  
 
    /// <summary>
    /// Awake calls this, so the timer starts stopped until other code sets
    /// m_checkSendChattingMasterPing.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_checkConnectingMasterPing = true;
        m_checkSendChattingMasterPing = false;
        m_checkMasterPingSuccess = false;
        m_nowSendChattingMasterPingTime = 0;
        m_maxSendChattingMasterPingTime = 3f;
    }
    void InitializeText()
    {
    }
        
    public void OnClickClose()
    {
        if( 1 < Input.touchCount )
        {
            return;
        }
    }  
}
