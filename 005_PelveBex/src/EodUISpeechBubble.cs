/*
 * Shows a chat bubble that follows an entity on screen and removes itself five seconds after a
 * message is set. Awake caches the main and UI cameras. ActivateSpeechBubble assigns the entity,
 * and each Update projects the entity's name position from the world camera into UI space.
 * SetEodUISpeechBubble resets the bubble and stores the user name and message; SetMessage then
 * sizes the sprite to the label and arms the timer. When the timer expires, the bubble unregisters
 * from the speech bubble manager by m_userName and destroys its game object.
 */
using UnityEngine;

using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUISpeechBubble : MonoBehaviour
{
	public UISprite				m_spriteBubble								= null;	
	public UILabel				m_labelMessage								= null;	

	private Camera				worldCamera									= null;
	private Camera				guiCamera									= null;
	private EodEntity			target;
	private Transform			cachedTransform;	
	
	public string				m_userName;												//UserName:userMessage
	public string				m_userMessage;
	
	public bool					m_checkDeleteUI;
	
	public float				m_widthSpace;											//SpaceWidth
	public float				m_heightSpace;											//SpaceHeight
	
	public float				m_deleteTime;											//DeleteTime	
		
	// Unity Kit
	void Awake()
	{
		cachedTransform		= transform;
		
		worldCamera			= EodCamera.Get.mainCamera;
		guiCamera			= EodUIManager.Get.uiCamera;
	}
	
	void Start()
	{
	}
	
	void Update()
	{		
		if(true == m_checkDeleteUI)
		{
			m_deleteTime		+= Time.deltaTime;

			if(5.0f <= m_deleteTime)
			{
				m_checkDeleteUI	= false;
				m_deleteTime	= 0.0f;
				
				DeleteSpeechBubble();
			}
		}
		
		UpdatePosition();
	}
	
	private void UpdatePosition()
	{
		if(null == target || null == target.CashedTr)
		{
			return;
		}
		
		// Converts world to viewport on the world camera, then viewport to world on the UI camera.
		// z is zeroed to keep the bubble on the UI plane.
		Vector3 targetPos		= worldCamera.WorldToViewportPoint(target.UserNamePosition);
		Vector3 pos				= guiCamera.ViewportToWorldPoint(targetPos);
				pos.z			= 0.0f;

		cachedTransform.position	= pos;
	}
	
	public void DeleteSpeechBubble()
	{
		EodSpeechBubbleManager.Get.RemoveSpeechBubble(m_userName);
		
		Destroy(this.gameObject);
	}	
	
	public void ActivateSpeechBubble(bool bBisible, EodEntity entity, int colorIndex)
	{
		target	= entity;

		// The bubble is positioned before activation so it appears at the entity rather than at
		// its old position.
		UpdatePosition();	
		
		this.gameObject.SetActive(bBisible);
	}
	
	// EodUISpeechBubble
	public void Initialize()
	{
		InitializeText();
		
		m_userName				= string.Empty;
		m_userMessage			= string.Empty;
		
		m_widthSpace			= 20.0f;
		m_heightSpace			= 20.0f;
		
		m_deleteTime			= 0.0f;													//DeleteTime
		m_checkDeleteUI			= false;
	}
	
	private void InitializeText()
	{
		m_labelMessage.text			= string.Empty;
	}
	
	public void SetEodUISpeechBubble(string strTemp, string strMsg)
	{
		Initialize();

		
		m_userName				= strTemp;
		m_userMessage			= strMsg;
		
		SetMessage(m_userName, m_userMessage);
	}
	
	public void SetMessage(string strTemp, string strMsg)
	{
		m_labelMessage.text		= string.Empty;
		m_labelMessage.text		= string.Format("{0}<{1}> [ffffff]{2}", EodDataManager.Get.GetColorToString(1), strTemp, strMsg);	

		Vector3 v;
				v				= new Vector3();
				// printedSize is read right after the text is set, so it reflects the new message.
				v				= m_labelMessage.printedSize;              
		
		// Adds padding. For example, a printed size of 100×30 with 20 padding gives a 120×50
		// sprite; the int cast truncates fractions.
		m_spriteBubble.width	= (int)(v.x + m_widthSpace);					//Chatting Bubble Sprite Size Add Width To Space Width
		m_spriteBubble.height	= (int)(v.y + m_heightSpace);					//Chatting Bubble Sprite Size Add Height To Space Height
		
		// Does not reset m_deleteTime; only Initialize does, so calling SetMessage alone continues
		// an existing countdown.
		m_checkDeleteUI			= true;
	}
	
	// EodUISpeechBubble
	public void OnClose()
	{
	}		

}
