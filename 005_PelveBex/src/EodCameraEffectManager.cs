/*
 * Caches effect objects by name and attaches them under this manager when a camera event asks for
 * one. An effect is loaded from game data only on its first request that carries a content path,
 * with its local position and rotation zeroed. The instance is reached through the game manager
 * rather than stored here.
 */
using UnityEngine;
using System.Collections.Generic;

public class EodCameraEffectManager : MonoBehaviour {

	public static class GameObjectName
	{
        public const string Owner = "CameraEffectManager";
	}

    private Dictionary<string, GameObject> dic_Effect = new Dictionary<string, GameObject>();

	public static EodCameraEffectManager Get
	{
		get 
		{
			return EodGameManager.Get.CameraEffectManager;
		}
	}

	/// <summary>
	/// A cached entry always wins over contentPath. With an empty path and no cached entry the
	/// result is null and nothing is cached.
	/// </summary>
	public GameObject GetEffect(string strName , string contentPath = "")
	{
        GameObject pPrefab = null;

		if(dic_Effect.ContainsKey(strName))
        {
            pPrefab = dic_Effect[strName];
		} 
        else if (contentPath != string.Empty)
        {
            pPrefab = EodResourceManager.Get.LoadGameData(contentPath , 0);
            if (pPrefab != null)
            {
                InitTransform(pPrefab.transform);
            }
        }

		if(pPrefab != null){
            dic_Effect[strName] = pPrefab;
        }

        return pPrefab;
    }

    private void InitTransform(Transform trEffect)
	{
		Vector3 VecEulerAngles = Vector3.zero;
		Vector3 VecPosition = Vector3.zero;

		trEffect.localEulerAngles = VecEulerAngles;
		trEffect.localPosition = VecPosition;
	}

    public void AttatchEffect(CameraEventManager pEventMng)
	{
		// No content path is passed below, so only an effect already cached under the event
		// object's name can be attached.
		pEventMng.ResetStart();

		string strName = pEventMng.transform.name;
		GameObject pEffect = GetEffect(strName);
		if(pEffect != null)
		{
			pEffect.transform.parent = this.transform;
            // Reparenting keeps the world placement and so changes the local values; resetting
            // afterwards snaps the effect to this manager's origin.
            InitTransform(pEffect.transform);
		}
	}
	
	void Start () {

	}
	
	void Update () {
		
	}
}
