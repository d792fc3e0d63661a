/*
 * Counts consecutive hits and shows the number once it reaches 2. Each hit restarts a countdown of
 * duration seconds (default 3); when it expires, the count returns to 0 and the object hides. For
 * the main player, the count is mirrored into GuardionStoneMng.Combo. Deactivate writes 0 there
 * for any owner that has a combat ability. The countdown pauses while LastMonsterCameraPlaying is
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIComboHit : EodUIBase
{
	public UILabel textLabel = null;

	public float ComboDuration { set { duration = value; } }

	private float duration = 3.0f;
	private Animation comboAnimation = null;
	private float remainTime;
	private int comboCount = 0;
	private float animationLength = 0.0f;
	private EodEntity owner;

	public void IncreaseHit(EodEntity ownerEntity)
	{
		++comboCount;
		owner = ownerEntity;

		if(null != owner.GetCombateAblility() && owner.m_bMainPlayer == true)
		{
			owner.GetCombateAblility().GetGuardionStoneMng.Combo = comboCount;
		}
		if (2 <= comboCount)
		{
			Activate();

			// Stopping earlier coroutines keeps a single countdown running, so each hit grants the
			// full duration again.
			StopAllCoroutines();
			StartCoroutine(DoAnimation());
		}
	}

	private void Awake()
	{
		comboAnimation = GetComponent<Animation>();
	}

	private void Activate()
	{
		textLabel.text = comboCount.ToString();
		// On first display, activating the object is enough. While it is already visible, the
		// animation is stopped and replayed so the new number animates.
		if(false == gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		} else
		{
			comboAnimation.Stop();
			comboAnimation.Play();
		}
	}

	private void Deactivate()
	{
		comboCount = 0;

		if (owner != null)
		{
			if (null != owner.GetCombateAblility())
			{
				owner.GetCombateAblility().GetGuardionStoneMng.Combo = comboCount;
			}
		}

		if (true == gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	private IEnumerator DoAnimation ()
	{
		remainTime = duration;
		while (0 < remainTime)
		{
			if (EodCamera.Get.LastMonsterCameraPlaying == false)
			{
				remainTime -= Time.deltaTime;
			}
			yield return null;
		}

		Deactivate();
	}
}
