/*
 * Reuses HP gauge objects parented under this component's game object. GetHPGauge takes the last
 * free gauge, or instantiates the prefab (loading it on demand) and records the gauge as used.
 * ReleaseHPGauge hides a gauge and moves it back to the free list. ClearGage destroys every gauge
 * in both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;

/// <summary>
/// Pool of HP bars under the HUD; a released bar is hidden and handed out again.
/// </summary>
public sealed class EodHUDHPGaugeManager : MonoBehaviour
{
	private GameObject prefab;
	private List<EodHUDHPGauge> freeGauges = new List<EodHUDHPGauge>();
	private List<EodHUDHPGauge> usedGauges = new List<EodHUDHPGauge>();

	public static EodHUDHPGaugeManager Get
	{
		get { return EodGameManager.Get.UIManager.hudLifeGaugeManager; }
	}

	public void PrepareResources()
	{
		prefab = EodResourceManager.Get.GetResData(ResourcePath.HudHPGaugePath, eResFileType.Prefab) as GameObject;
	}

	/// <summary>
	/// Returns null when the prefab cannot be loaded.
	/// </summary>
	public EodHUDHPGauge GetHPGauge()
	{
		EodHUDHPGauge gauge = null;
		if (freeGauges.Count > 0)
		{
			// Taking from the end avoids shifting the list; a reused gauge comes back still
			// inactive, because nothing here reactivates it.
			gauge = freeGauges[freeGauges.Count - 1];
			freeGauges.RemoveAt(freeGauges.Count - 1);
		}
		else
		{
			if (prefab == null)
			{
				PrepareResources();
			}
			if (prefab == null)
			{
				return null;
			}

			GameObject obj = NGUITools.AddChild(gameObject, prefab);
			obj.name = "HPGauge";
			gauge = obj.GetComponent<EodHUDHPGauge>();
			if (gauge == null)
			{
				Destroy(obj);
				return null;
			}
		}

		usedGauges.Add(gauge);
		return gauge;
	}

	public void ReleaseHPGauge(EodHUDHPGauge gauge)
	{
		// Remove returns false for a gauge not handed out here or already released, so a double
		// release never adds a duplicate to the free list.
		if (usedGauges.Remove(gauge))
		{
			gauge.gameObject.SetActive(false);
			freeGauges.Add(gauge);
		}
	}

	public void ClearGage()
	{
		foreach (EodHUDHPGauge gauge in usedGauges)
		{
			if (gauge != null) Destroy(gauge.gameObject);
		}
		foreach (EodHUDHPGauge gauge in freeGauges)
		{
			if (gauge != null) Destroy(gauge.gameObject);
		}
		usedGauges.Clear();
		freeGauges.Clear();
	}
}
