/*
 * Unlike the hot-time unit, this plain MonoBehaviour refreshes the exp and gold bonus labels
 * itself whenever its GameObject is enabled. It reads the selected character's two events, turns
 * the root off when neither is active, and otherwise turns the root on and shows, fills or hides
 * each entry on its own.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIStageIncreaseEvent : MonoBehaviour
{
	public GameObject root;
	public GameObject expIncreaseEvent;
	public GameObject goldIncreaseEvent;
	public UILabel	 labelExpIncreaseValue;
	public UILabel	 labelGoldIncreaseValue;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	void OnEnable()
	{
		SetEodUIStageIncreaseEvent ();
	}

	void Disable()
	{
		SetEodUIStageIncreaseEvent ();
	}


	public void Visible( bool visible )
	{
		// Toggles this whole GameObject, so the next activation runs OnEnable and refreshes the
		// labels.
		this.gameObject.SetActive (visible);
	}

	private void Visible(GameObject obj, bool visible)
	{
		obj.SetActive( visible );
	}

	public void SetEodUIStageIncreaseEvent()
	{
		CharacterInfo tInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

		GameServiceData expService = tInfo.gameServiceInfo.FindEvent (eGameServiceEventType.Exp);
		GameServiceData goldService = tInfo.gameServiceInfo.FindEvent (eGameServiceEventType.Gold);

		if (expService == null && goldService == null)
		{
			root.gameObject.SetActive (false);
			return;
		}

		// The root is turned on before the entries are filled, so one inactive event hides only
		// its own entry.
		root.gameObject.SetActive (true);

		SetExpIncreaseEvent (expService);
		SetGoldIncreaseEvent (goldService);
	}

	void SetExpIncreaseEvent(GameServiceData serviceData)
	{
		if (serviceData == null)
		{
			Visible (expIncreaseEvent, false);
			return;
		}

		Visible (expIncreaseEvent, true);
		// Multiplier is PercentToRatio's result plus one in "#.#" format, so 1.5 shows "1.5" and
		// 2.0 shows "2".
		labelExpIncreaseValue.text = string.Format("{0:#.#}배", (MathUtility.PercentToRatio(serviceData.parameter) + 1.0));
	}

	void SetGoldIncreaseEvent(GameServiceData serviceData)
	{
		if (serviceData == null)
		{
			Visible (goldIncreaseEvent, false);
			return;
		}

		Visible (goldIncreaseEvent, true);
		labelGoldIncreaseValue.text = string.Format("{0:#.#}배", (MathUtility.PercentToRatio(serviceData.parameter) + 1.0));
	}
}
