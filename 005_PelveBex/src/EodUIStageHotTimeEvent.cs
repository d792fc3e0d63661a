/*
 * Shows the selected character's experience and gold bonus events as multiplier labels, and hides
 * itself when neither event is active. GenerateHotTimeEvent is the entry point: it looks both
 * events up, only hides an existing unit when there are none, and otherwise creates or fetches the
 * "StageHotTimeEvent" UI unit, attaches it to the given parent and calls
 * SetEodUIStageIncreaseEvent in Lobby mode. That method reads the events again, places the shared
 * root according to the visible state, fills or hides each entry and asks the grid to lay out
 * again.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIStageHotTimeEvent : EodUIBase
{
	/// <summary>
	/// Decides where SetVisibleState attaches the root: InGame puts it under the top-right anchor,
	/// while None and Lobby both put it under the panel field.
	/// </summary>
	public enum eVisibleState
	{
		None = 0,
		Lobby,
		InGame,
	}

	public GameObject expIncreaseEvent;
	public GameObject goldIncreaseEvent;
	public UILabel	 labelExpIncreaseValue;
	public UILabel	 labelGoldIncreaseValue;
	public GameObject anchorTopRight;
	public UIPanel panel;
	public GameObject root;
	public UIGrid grid;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}
	
	public override void SetVisible( bool visible )
	{
		base.SetVisible( visible );

		if( visible  )
		{
			Initialize();
		}
	}

	void Initialize()
	{
	}

	public static void GenerateHotTimeEvent( Transform parentRoot = null )
	{
		// Returns without touching any UI when the selected character has no info.
		CharacterInfo tInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if (tInfo == null)
		{
			return;
		}

		GameServiceData expService = tInfo.gameServiceInfo.FindEvent (eGameServiceEventType.Exp);
		GameServiceData goldService = tInfo.gameServiceInfo.FindEvent (eGameServiceEventType.Gold);

		string uiName = "StageHotTimeEvent";
		// With neither event active, no unit is created; an existing one is only hidden, so a
		// later call with an active event can show it again.
		if (expService == null && goldService == null)
		{
			bool bExist = EodUIManager.Get.ExistUIUnit (uiName);
			if (bExist)
				EodUIManager.Get.SetVisible (uiName, false);

			return;
		}

		EodUIStageHotTimeEvent tUI = EodUIManager.Get.GenerateUIUnit( uiName, parentRoot ) as EodUIStageHotTimeEvent;
		if( tUI != null )
		{
			tUI.SetVisible( true );
			tUI.SetAlpha( 1.0f );

			//2019-06-18 / 경험치 획득량 UI가 적이 위로 뜨는 문제 해결
			tUI.transform.parent = parentRoot;
			// Resets local position and scale after reparenting, so the unit sits at the parent's
			// origin at unit scale whatever transform it had before.
			tUI.transform.localPosition = Vector3.zero;
			tUI.transform.localScale = Vector3.one;
			tUI.SetEodUIStageIncreaseEvent(eVisibleState.Lobby);
		}
	}

	private void SetHide(GameObject obj, bool visible)
	{
		obj.SetActive( visible );
	}

	public void SetEodUIStageIncreaseEvent(eVisibleState state)
	{
		CharacterInfo tInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

		GameServiceData expService = tInfo.gameServiceInfo.FindEvent (eGameServiceEventType.Exp);
		GameServiceData goldService = tInfo.gameServiceInfo.FindEvent (eGameServiceEventType.Gold);

		if (expService == null && goldService == null)
		{
			SetVisible (false);
			return;
		}

		SetVisibleState (state);
		SetExpIncreaseEvent (expService);
		SetGoldIncreaseEvent (goldService);

		// Asks the NGUI grid to lay out its children again on its next update, because the active
		// state of the two entries may have just changed.
		grid.repositionNow = true;
	}

	void SetVisibleState(eVisibleState state)
	{
		if (state == eVisibleState.InGame)
		{
			root.transform.parent = anchorTopRight.transform;
		}
		else
		{
			// Outside InGame the root goes under this unit's own panel, which is then given a
			// depth one above the nearest enclosing UIPanel so that it draws on top of it.
			root.transform.parent = panel.gameObject.transform;

			UIPanel tPanel = this.GetComponentInParent<UIPanel> ();
			if (tPanel != null)
			{
				panel.depth = tPanel.depth + 1;
			}
		}

		// Applied in every state, so the root lines up with its new parent's origin.
		root.transform.localPosition = Vector3.zero;
		root.transform.localScale = Vector3.one;
	}

	void SetExpIncreaseEvent(GameServiceData serviceData)
	{
		if (serviceData == null)
		{
			SetHide (expIncreaseEvent, false);
			return;
		}

		SetHide (expIncreaseEvent, true);
		// The value shown is PercentToRatio's result plus one, formatted as "#.#" with at most one
		// decimal and no trailing zero: a sum of 1.5 shows "1.5", and 2.0 shows "2".
		labelExpIncreaseValue.text = string.Format("{0:#.#}배", (MathUtility.PercentToRatio(serviceData.parameter) + 1.0));
	}

	void SetGoldIncreaseEvent(GameServiceData serviceData)
	{
		if (serviceData == null)
		{
			SetHide (goldIncreaseEvent, false);
			return;
		}

		SetHide (goldIncreaseEvent, true);
		labelGoldIncreaseValue.text = string.Format("{0:#.#}배", (MathUtility.PercentToRatio(serviceData.parameter) + 1.0));
	}
}
