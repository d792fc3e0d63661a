using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;

/// <summary>
/// Floating combat texts (damage, critical damage, shield-absorbed damage, evasion), placed over a
/// world position on the HUD and removed after lifeTime seconds.
/// </summary>
public sealed class EodHUDDamageManager : MonoBehaviour
{
	public float lifeTime = 1.0f;

	private GameObject prefabNormal, prefabCritical, prefabEvasion, prefabShield;
	private List<GameObject> texts = new List<GameObject>();

	// Hits taken by the local player are drawn in this colour instead of the prefab's.
	private Color cColor_Damaged = new Color(1.0f, 0.2f, 0.2f);

	public static EodHUDDamageManager Get
	{
		get { return EodGameManager.Get.UIManager.hudDamageManager; }
	}

	public void Initialize()
	{
		Clear();
		prefabNormal = prefabCritical = prefabEvasion = prefabShield = null;
	}

	public void PrepareResources()
	{
		prefabNormal = EodResourceManager.Get.GetResData(ResourcePath.HudDamagePath_Normal, eResFileType.Prefab) as GameObject;
		prefabCritical = EodResourceManager.Get.GetResData(ResourcePath.HudDamagePath_Critical, eResFileType.Prefab) as GameObject;
		prefabEvasion = EodResourceManager.Get.GetResData(ResourcePath.HudEvasionPath, eResFileType.Prefab) as GameObject;
		prefabShield = EodResourceManager.Get.GetResData(ResourcePath.HudShieldPath, eResFileType.Prefab) as GameObject;
	}

	/// <summary>
	/// normalColor false marks damage the local player took.
	/// </summary>
	public void CreateDamage(Vector3 position, int damage, bool critical = false, bool normalColor = false)
	{
		UILabel label = CreateText(critical ? prefabCritical : prefabNormal, position, damage.ToString());
		if (label != null && normalColor == false)
		{
			label.color = cColor_Damaged;
		}
	}

	public void CreateShiledDamage(Vector3 position, float damage)
	{
		CreateText(prefabShield, position, ((int)damage).ToString());
	}

	public void CreateEvasion(Vector3 position, bool normalColor)
	{
		UILabel label = CreateText(prefabEvasion, position, null);
		if (label != null && normalColor == false)
		{
			label.color = cColor_Damaged;
		}
	}

	public void Clear()
	{
		foreach (GameObject obj in texts)
		{
			if (obj != null) Destroy(obj);
		}
		texts.Clear();
	}

	/// <summary>
	/// text null keeps the prefab's own text (evasion). Returns the text's label, or null when the
	/// prefab is not loaded.
	/// </summary>
	private UILabel CreateText(GameObject prefab, Vector3 position, string text)
	{
		if (prefab == null)
		{
			return null;
		}

		texts.RemoveAll(obj => obj == null);

		GameObject textObject = NGUITools.AddChild(gameObject, prefab);
		Camera worldCamera = EodCamera.Get.mainCamera;
		Camera guiCamera = EodUIManager.Get.uiCamera;
		if (worldCamera != null && guiCamera != null)
		{
			Vector3 nguiWorldPosition = guiCamera.ViewportToWorldPoint(worldCamera.WorldToViewportPoint(position));
			nguiWorldPosition.z = 0.0f;
			textObject.transform.position = nguiWorldPosition;
		}

		UILabel label = textObject.GetComponentInChildren<UILabel>();
		if (label != null && text != null)
		{
			label.text = text;
		}

		texts.Add(textObject);
		Destroy(textObject, lifeTime);
		return label;
	}
}
