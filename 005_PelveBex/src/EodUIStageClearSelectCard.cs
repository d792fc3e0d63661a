/*
 * Runs a stage-clear card pick. On start it plays an entry clip, flips every slot face up, waits a
 * second, flips them back and plays a three-card mix, then accepts taps. A tap plays the chosen
 * slot's select animation, opens the other slots, and then shows the one-more and confirm buttons.
 * One-more closes all cards, hides both buttons and plays a two-card mix before another pick is
 * allowed, while confirm invokes OnEnd. isBlock and isOpenPossible together keep taps out while
 * any of these coroutines runs.
 */
using PelveBex.EvilOfDarkness.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EodUIStageClearSelectCard : EodUIBase
{
	public List<EodUIStageClearCardSlot> cardSlotList;
	/// <summary>
	/// Starts true so that taps arriving before the opening sequence finishes are ignored.
	/// </summary>
	private bool isBlock = true;
	/// <summary>
	/// Cleared on a pick and set again after a reshuffle, so later taps are ignored even after isBlock drops.
	/// </summary>
	private bool isOpenPossible = true;
	[SerializeField]
	private Animation shuffleAnimation;
	[SerializeField]
	private GameObject selectText;
	[SerializeField]
	private GameObject oneMoreButton;
	[SerializeField]
	private GameObject confirmButton;
	/// <summary>
	/// Decides which of selectText, oneMoreButton and confirmButton UpdateUI shows.
	/// </summary>
	private EodUIStageClearSelectCard.eState state;
	public Action OnEnd;
	public enum eState
	{
		NotSelected,
		OneSelected,
		TwoSelected
	}
	private void Start()
	{
		this.state = EodUIStageClearSelectCard.eState.NotSelected;
		this.UpdateUI();
		base.StartCoroutine(this.DoCardShuffleAnimation());
	}
	private IEnumerator DoCardShuffleAnimation()
	{
		this.isBlock = true;
		AnimationClip cardEntryClip = this.shuffleAnimation.GetClip("UICardAnim");
		this.shuffleAnimation.Play(cardEntryClip.name);
		// Waiting the clip's own length keeps the card flips from starting in the middle of the
		// entry animation.
		yield return new WaitForSeconds(cardEntryClip.length);
		ParallelTaskController openTask = new ParallelTaskController();
		foreach (EodUIStageClearCardSlot cardSlot in this.cardSlotList)
		{
			openTask.Add(cardSlot.OpenCard());
		}
		// Run is started as a nested coroutine, so this line waits until every slot's OpenCard has
		// finished.
		yield return base.StartCoroutine(openTask.Run());
		yield return new WaitForSeconds(1f);
		ParallelTaskController closeTask = new ParallelTaskController();
		foreach (EodUIStageClearCardSlot cardSlot2 in this.cardSlotList)
		{
			closeTask.Add(cardSlot2.CloseCard());
		}
		yield return base.StartCoroutine(closeTask.Run());
		AnimationClip Shffle3EAClip = this.shuffleAnimation.GetClip("UICardMix3ea");
		this.shuffleAnimation.Play(Shffle3EAClip.name);
		yield return new WaitForSeconds(Shffle3EAClip.length);
		// Taps are accepted from here on.
		this.isBlock = false;
		yield break;
	}
	public void OnCardSelect(int slotIndex)
	{
		if (this.isBlock)
		{
			return;
		}
		if (!this.isOpenPossible)
		{
			return;
		}
		// Cleared before the coroutine starts, so a second tap cannot start another pick while
		// this one plays.
		this.isOpenPossible = false;
		base.StartCoroutine(this.DoCardSelectAnimation(slotIndex));
	}
	private IEnumerator DoCardSelectAnimation(int slotIndex)
	{
		this.isBlock = true;
		// slotIndex indexes cardSlotList directly, but the loop below compares it with each slot's
		// SlotIndex, so the two must agree for the picked card to be left out.
		EodUIStageClearCardSlot selectCardSlot = this.cardSlotList[slotIndex];
		yield return base.StartCoroutine(selectCardSlot.SelectCard());
		ParallelTaskController task = new ParallelTaskController();
		foreach (EodUIStageClearCardSlot eodUIStageClearCardSlot in this.cardSlotList)
		{
			if (eodUIStageClearCardSlot.SlotIndex != slotIndex)
			{
				task.Add(eodUIStageClearCardSlot.OpenCard());
			}
		}
		yield return base.StartCoroutine(task.Run());
		this.isBlock = false;
		// The buttons appear only after every card has been revealed.
		this.state = EodUIStageClearSelectCard.eState.OneSelected;
		this.UpdateUI();
		yield break;
	}
	public void OnConfirm()
	{
		if (this.OnEnd != null)
		{
			this.OnEnd();
		}
	}
	public void OnOneMore()
	{
		// UpdateUI is not called here; the coroutine hides the buttons itself once the cards are
		// closed.
		this.state = EodUIStageClearSelectCard.eState.OneSelected;
		base.StartCoroutine(this.DoReShuffleAnimation());
	}
	private IEnumerator DoReShuffleAnimation()
	{
		this.isBlock = true;
		ParallelTaskController task = new ParallelTaskController();
		foreach (EodUIStageClearCardSlot cardSlot in this.cardSlotList)
		{
			task.Add(cardSlot.CloseCard());
		}
		yield return base.StartCoroutine(task.Run());
		NGUITools.SetActive(this.oneMoreButton, false);
		NGUITools.SetActive(this.confirmButton, false);
		AnimationClip Shffle2EAClip = this.shuffleAnimation.GetClip("UICardMix2ea");
		this.shuffleAnimation.Play(Shffle2EAClip.name);
		yield return new WaitForSeconds(Shffle2EAClip.length);
		// Both flags are restored together, so the next tap can start a new DoCardSelectAnimation.
		this.isOpenPossible = true;
		this.isBlock = false;
		yield break;
	}
	private void UpdateUI()
	{
		switch (this.state)
		{
		case EodUIStageClearSelectCard.eState.NotSelected:
			NGUITools.SetActive(this.selectText, true);
			NGUITools.SetActive(this.oneMoreButton, false);
			NGUITools.SetActive(this.confirmButton, false);
			break;
		case EodUIStageClearSelectCard.eState.OneSelected:
			NGUITools.SetActive(this.selectText, false);
			NGUITools.SetActive(this.oneMoreButton, true);
			NGUITools.SetActive(this.confirmButton, true);
			break;
		case EodUIStageClearSelectCard.eState.TwoSelected:
			NGUITools.SetActive(this.selectText, false);
			NGUITools.SetActive(this.oneMoreButton, false);
			NGUITools.SetActive(this.confirmButton, true);
			break;
		}
	}
}
