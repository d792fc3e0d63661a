/*
 * Keeps one speech bubble per name key, each instantiated from a prefab that EodResourceManager
 * loads, parented under this object and stored in a dictionary so it can be shown, hidden or
 * destroyed by key or all together. The flag set by AllVisibleSpeechBubble is passed to every
 * bubble created later, so new bubbles follow the last global setting.
 */
using System.Collections.Generic;
using UnityEngine;

public class EodSpeechBubbleManager : MonoBehaviour
{
	private Dictionary<string, EodUISpeechBubble> dicUserSpeechBubble = new Dictionary<string, EodUISpeechBubble>();

	/// <summary>
	/// Starts true; CreateSpeechBubbl hands it to ActivateSpeechBubble for each new bubble.
	/// </summary>
	private bool bisibleAll = true;

	public static EodSpeechBubbleManager Get
	{
		get
		{
			return EodGameManager.Get.UIManager.speechBubbleManager;
		}
	}

	public void CreateSpeechBubbl(EodEntity entity, string strName, string strMsg)
	{
		string strPath = "GameData/UI/Chatting/EodUISpeechBubble";
		GameObject gameObject = EodResourceManager.Get.GetResData(strPath, eResFileType.Prefab) as GameObject;
		GameObject bubbleObject = Object.Instantiate(gameObject);
		EodUISpeechBubble component = bubbleObject.GetComponent<EodUISpeechBubble>();
		if (component != null)
		{
			component.SetEodUISpeechBubble(strName, strMsg);
			bubbleObject.transform.parent = base.transform;
			bubbleObject.transform.localScale = gameObject.transform.localScale;
			// A repeated name replaces the stored entry, so the earlier bubble object stays under
			// this transform but can no longer be reached by key.
			dicUserSpeechBubble[strName] = component;
			component.ActivateSpeechBubble(bisibleAll, entity, 0);
		}
	}

	public void Visible(bool bVisible, string strID)
	{
		// Unknown IDs are ignored rather than throwing.
		if (dicUserSpeechBubble.ContainsKey(strID))
		{
			dicUserSpeechBubble[strID].gameObject.SetActive(bVisible);
		}
	}

	public void AllVisibleSpeechBubble(bool bVisible)
	{
		bisibleAll = bVisible;
		foreach (EodUISpeechBubble value in dicUserSpeechBubble.Values)
		{
			value.gameObject.SetActive(bVisible);
		}
	}

	public void RemoveSpeechBubble(string strID)
	{
		if (dicUserSpeechBubble.ContainsKey(strID))
		{
			EodUISpeechBubble eodUISpeechBubble = dicUserSpeechBubble[strID];
			Object.Destroy(eodUISpeechBubble.gameObject);
			dicUserSpeechBubble.Remove(strID);
		}
	}

	public void RemoveAllSpeechBubble()
	{
		foreach (EodUISpeechBubble value in dicUserSpeechBubble.Values)
		{
			Object.Destroy(value.gameObject);
		}
		// Cleared after the loop because removing entries while enumerating Values would throw;
		// Destroy itself only takes effect at the end of the frame.
		dicUserSpeechBubble.Clear();
	}

	private void Awake()
	{
	}
}
