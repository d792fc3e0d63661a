/*
 * Lights the one of four selection sprites that matches the selected character ID, then slides
 * this object from m_vecFrom to m_vecTo with a TweenPosition over one second.
 */
using UnityEngine;

public class EodUICharacterSelectButtonManager : MonoBehaviour
{
	public GameObject m_spriteSelect_0;

	public GameObject m_spriteSelect_1;

	public GameObject m_spriteSelect_2;

	public GameObject m_spriteSelect_3;

	/// <summary>
	/// Added to this object the first time it is needed and reused after that.
	/// </summary>
	private TweenPosition m_CharacterSelectButtonPosition;

	public Vector3 m_vecFrom;

	public Vector3 m_vecTo;

	private void Awake()
	{
		// Sets the slide to start 670 units left of the origin and end at the origin.
		m_vecFrom = new Vector3(-670f, 0f, 0f);
		m_vecTo = new Vector3(0f, 0f, 0f);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
	}

	public void ActiveCharacterSelectObject(int nSlot)
	{
		NGUITools.SetActive(m_spriteSelect_0, false);
		NGUITools.SetActive(m_spriteSelect_1, false);
		NGUITools.SetActive(m_spriteSelect_2, false);
		NGUITools.SetActive(m_spriteSelect_3, false);
		// Every sprite is hidden first, so an ID outside 0–3 leaves all four hidden.
		switch (nSlot)
		{
		case 0:
			NGUITools.SetActive(m_spriteSelect_0, true);
			break;
		case 1:
			NGUITools.SetActive(m_spriteSelect_1, true);
			break;
		case 2:
			NGUITools.SetActive(m_spriteSelect_2, true);
			break;
		case 3:
			NGUITools.SetActive(m_spriteSelect_3, true);
			break;
		}
	}

	public void SetCharacterSelectButtonTweenPosition()
	{
		Initialize();
		// The selected character ID is used directly as the slot index.
		ActiveCharacterSelectObject(EodDataManager.Get.SelectCharacterID);
		if (m_CharacterSelectButtonPosition == null)
		{
			m_CharacterSelectButtonPosition = base.gameObject.AddComponent<TweenPosition>();
		}
		m_CharacterSelectButtonPosition.gameObject.GetComponent<TweenPosition>().enabled = true;
		m_CharacterSelectButtonPosition.gameObject.GetComponent<TweenPosition>().from = m_vecFrom;
		m_CharacterSelectButtonPosition.gameObject.GetComponent<TweenPosition>().to = m_vecTo;
		m_CharacterSelectButtonPosition.gameObject.GetComponent<TweenPosition>().duration = 1f;
		// PlayForward followed by ResetToBeginning restarts the slide from m_vecFrom on every
		// call.
		m_CharacterSelectButtonPosition.gameObject.GetComponent<TweenPosition>().PlayForward();
		m_CharacterSelectButtonPosition.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
	}
}
