/*
 * Initailze simply activates this component's game object; nothing more.
 */
using UnityEngine;

public sealed class EodUILoginIOS : MonoBehaviour
{
	public void Initailze ()
	{
		gameObject.SetActive (true);
	}
}
