using UnityEngine;

/// <summary>
/// Handles result codes outside the known blocks (zero or negative: the request never got a
/// game answer): the code is logged and shown in an OK message.
/// </summary>
public sealed class EodErrorCheckManager
{
	static EodErrorCheckManager instance;

	public static EodErrorCheckManager Get
	{
		get { return instance ?? (instance = new EodErrorCheckManager()); }
	}

	public void ErrorCodeCheck(int result)
	{
		Debug.LogError("[EodErrorCheckManager] result " + result);

		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "[ff0000]" + result + " Error[-]", null, null);
	}
}
