using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;

/// <summary>
/// Pools the screen-edge arrows that point at off-screen entities: the normal arrow for monsters
/// and others, the player arrow for players.
/// </summary>
public sealed class EodHUDHP2dNavyManager : MonoBehaviour
{
	private GameObject prefabNormal, prefabPlayer;
	private List<EodHUDNavy> freeNavies = new List<EodHUDNavy>();
	private List<EodHUDNavy> usedNavies = new List<EodHUDNavy>();

	public static EodHUDHP2dNavyManager Get
	{
		get { return EodGameManager.Get.UIManager.hud2dNavyManager; }
	}

	public void PrepareResources()
	{
		prefabNormal = EodResourceManager.Get.GetResData(ResourcePath.Hud2dNavyPath, eResFileType.Prefab) as GameObject;
		prefabPlayer = EodResourceManager.Get.GetResData(ResourcePath.HudPlayer2dNavyPath, eResFileType.Prefab) as GameObject;
	}

	/// <summary>
	/// Returns an arrow of the asked kind, hidden until it is activated; null when its prefab
	/// cannot be loaded.
	/// </summary>
	public EodHUDNavy Get2dNavy(bool bNormal)
	{
		EodHUDNavy navy = freeNavies.Find(target => target.m_bNormal == bNormal);
		if (navy != null)
		{
			freeNavies.Remove(navy);
		}
		else
		{
			if (prefabNormal == null || prefabPlayer == null)
			{
				PrepareResources();
			}
			GameObject prefab = bNormal ? prefabNormal : prefabPlayer;
			if (prefab == null)
			{
				return null;
			}

			GameObject obj = NGUITools.AddChild(gameObject, prefab);
			navy = obj.GetComponent<EodHUDNavy>();
			if (navy == null)
			{
				Destroy(obj);
				return null;
			}
			navy.m_bNormal = bNormal;
			obj.SetActive(false);
		}

		usedNavies.Add(navy);
		return navy;
	}

	public void Release2DNavy(EodHUDNavy navy)
	{
		if (usedNavies.Remove(navy))
		{
			navy.gameObject.SetActive(false);
			freeNavies.Add(navy);
		}
	}

	public void ClearGage()
	{
		foreach (EodHUDNavy navy in usedNavies)
		{
			if (navy != null) Destroy(navy.gameObject);
		}
		foreach (EodHUDNavy navy in freeNavies)
		{
			if (navy != null) Destroy(navy.gameObject);
		}
		usedNavies.Clear();
		freeNavies.Clear();
	}
}
