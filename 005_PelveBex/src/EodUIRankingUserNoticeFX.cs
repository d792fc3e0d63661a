/*
 * Shows a one-line ranking notice. SetRankingUserNotice picks a text-table entry by rank type and
 * formats it with the rank number as the first argument and the player name as the second.
 * OnFinishNotice removes this UI by its registered name.
 */
using UnityEngine;

public sealed class EodUIRankingUserNoticeFX : EodUIBase
{
	// gameobject
	public UILabel m_labelRankingUserNotice;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
	}

	void InitializeText()
	{
		m_labelRankingUserNotice.text = string.Empty;
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
			Initialize();
	}

	public void SetRankingUserNotice(eRankUIStateType eRankType, int nRankNum, string strName)
	{
		// Rank types other than the two notice types leave the label empty.
		m_labelRankingUserNotice.text = string.Empty;

		switch (eRankType)
		{
			case eRankUIStateType.ePvPRankingNotice:
				m_labelRankingUserNotice.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(384), nRankNum, strName);
				break;
			case eRankUIStateType.eTranscendenceRankingNotice:
				m_labelRankingUserNotice.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(385), nRankNum, strName);
				break;
		}
	}

	public void OnFinishNotice()
	{
		EodUIManager.Get.RemoveUI("RankingUserNoticeFX");
	}

	/// <summary>
	/// Taps made while more than one touch is down are ignored; a single tap hides the notice but
	/// does not remove it.
	/// </summary>
	public void OnClickClose()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		SetVisible(false);
	}
}
