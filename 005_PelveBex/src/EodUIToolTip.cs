/*
 * Shows a sequence of tutorial tooltips for a state position. Each entry from the tooltip tutorial
 * table sets the label's pivot, vertical position, box size and text, plus a clipping window that
 * shrinks from a large region down to the highlighted area. Layout values in the data are in a 16
 * by 9 grid scaled to a 1100 by 600 pixel area. tooltipIndex points to the next entry, and
 * OnClickTooltip and OnClose step through the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIToolTip : EodUIBase
{

	/// <summary>
	/// The values match the integer tooltipAlign codes in the data; None, or any other code, leaves
	/// the pivot as it was.
	/// </summary>
	public enum eAlign
	{
		None = 0,
		Left = 1,
		Center = 2,
		Right = 3,
	}

	public UIWidget anchor;
	public UILabel labelToolTip;
	public Transform toolTipTrans;
	public UIWidget[] widgets;
	public UITexture textureHighlight;

	public TweenAlpha panelAlphaTweener;

	public eAlign align;
	public float position;
	public Vector2 size;

	// Panels
	public UIPanel panelClipping;

	//============================================================
	//tootip index
	private List<TooltipTutorialData> tooltipGroupData = new List<TooltipTutorialData>();
	/// <summary>
	/// Index of the next entry to show, not of the one on screen.
	/// </summary>
	private int tooltipIndex = 0;

	public eStatePosition statePosition;

	//============================================================

	public EodUIToolTip()
	{
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{

	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
	}


	public void Initialize()
	{
	}

	//=============================

	public void SetEodUIToolTip(eStatePosition statePosition)
	{
		// A null table result becomes an empty list, so the later Count checks never see null. An
		// empty list shows nothing.
		tooltipGroupData = EodGameDatascriptManager.Get.TooltipTutorialDataTable.GetDataByStatePosition(statePosition) ?? new List<TooltipTutorialData>();

		if (tooltipGroupData != null)
		{
			this.statePosition = statePosition;
			tooltipIndex = 0;
			if (tooltipGroupData.Count > tooltipIndex)
			{
				// Shows entry 0 and leaves tooltipIndex at 1.
				SetEodTooltip(tooltipGroupData[tooltipIndex++]);
			}
		}
	}

	void SetEodTooltip(TooltipTutorialData tooltipTutorialData)
	{
		if (tooltipTutorialData != null)
		{
			SetTooltipAlign(tooltipTutorialData.tooltipAlign);
			SetTooltipPosition(tooltipTutorialData.tooltipPosition);
			SetTooltipSize(new Vector2(tooltipTutorialData.tooltipWidth, tooltipTutorialData.tooltipHeight));
			SetClippingRegion(new Vector4(tooltipTutorialData.clipPositionX, tooltipTutorialData.clipPositionY, tooltipTutorialData.clipWidth, tooltipTutorialData.clipHeight));
			labelToolTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tooltipTutorialData.textTooltipCode);
		}
	}

	private void SetTooltipAlign(int align)
	{
		if (align == (int)eAlign.Left)
		{
			anchor.pivot = UIWidget.Pivot.Left;
		}
		else if (align == (int)eAlign.Center)
		{
			anchor.pivot = UIWidget.Pivot.Center;
		}
		else if (align == (int)eAlign.Right)
		{
			anchor.pivot = UIWidget.Pivot.Right;
		}
	}
	private void SetTooltipPosition(float position)
	{
		// Each position unit moves the tooltip 40 pixels down from y 200; for example, position 5
		// gives y 0.
		float posY = position * -40 + 200;
		toolTipTrans.localPosition = new Vector3(toolTipTrans.localPosition.x, posY, toolTipTrans.localPosition.z);
	}

	private void SetTooltipSize(Vector2 size)
	{
		// Converts grid units to pixels: size (8, 3) gives width 550 and height 200. Every widget
		// in widgets gets the same size.
		int width = (int)(1100 * size.x / 16.0f);
		int height = (int)(600 * size.y / 9.0f);

		foreach (var widget in widgets)
		{
			widget.width = width;
			widget.height = height;
		}
	}



	private bool isTweening = false;

	private void SetClippingRegion(Vector4 clipRegion)
	{
		// Converts grid coordinates to a centred panel position: x 8, y 4.5 map to (0, 0), and x
		// 0, y 0 map to (-550, 300), the top left corner.
		panelClipping.transform.localPosition = new Vector2(1100 * clipRegion.x / 16.0f - 550.0f, -(600 * clipRegion.y / 9.0f) + 300.0f);

		textureHighlight.gameObject.SetActive(false);

		// The highlight stays hidden until the tween finishes, and is then sized to the final clip
		// region.
		StartCoroutine(TweenClippingScale(clipRegion));

	}

	private IEnumerator TweenClippingScale(Vector4 clipRegion)
	{
		isTweening = true;

		panelAlphaTweener.ResetToBeginning();
		panelAlphaTweener.PlayForward();

		float duration = panelAlphaTweener.duration;
		// currentTime grows by unscaled delta time multiplied by speed, so it reaches 1 after the
		// alpha tween's duration. For example, a duration of 0.5 seconds gives speed 2. Lerp with
		// t at 1 returns dest, so the loop ends by then at the latest.
		float speed = 1.0f / duration;

		float currentTime = 0;

		Vector4 initScale = new Vector4(0.0f, 0.0f, 3000.0f, 3000.0f);
		Vector4 dest = new Vector4(0.0f, 0.0f, (int)(1100 * clipRegion.z / 16.0f), (int)(600 * clipRegion.w / 9.0f));

		panelClipping.baseClipRegion = initScale;

		// The distance is truncated to an int, so the loop stops once it is within one unit, and
		// the region then snaps exactly to dest.
		while ((int)Vector4.Distance(dest, panelClipping.baseClipRegion) != 0)
		{
			currentTime += Time.unscaledDeltaTime * speed;
			panelClipping.baseClipRegion = Vector4.Lerp(panelClipping.baseClipRegion, dest, currentTime);
			yield return null;
		}
		panelClipping.baseClipRegion = dest;

		textureHighlight.gameObject.SetActive(true);

		textureHighlight.transform.localPosition = panelClipping.transform.localPosition;

		textureHighlight.width = ((int)panelClipping.baseClipRegion.z);
		textureHighlight.height = ((int)panelClipping.baseClipRegion.w);


		isTweening = false;

		yield break;
	}

	public void OnClickTooltip()
	{
		//다음 튜토리얼 확인
		if (Input.touchCount > 1) return;

		if (tooltipGroupData.Count > tooltipIndex && isTweening == false)
		{
			SetEodTooltip(tooltipGroupData[tooltipIndex++]);
		}
		else
		{
			EodStateManager.Get.OutState();
		}
	}

	public bool OnClose()
	{
		//다음 튜토리얼 확인
		if (tooltipGroupData.Count > tooltipIndex)
		{
			if (isTweening == false)
			{
				SetEodTooltip(tooltipGroupData[tooltipIndex++]);
			}
			return false;
		}
		return true;
	}

}
