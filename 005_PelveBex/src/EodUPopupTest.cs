/*
 * Holds UISprite references and a button callback for a popup test.
 */
using System.Collections.Generic;
using UnityEngine;

public class EodUPopupTest : MonoBehaviour
{
	public List<UISprite> sprites = new List<UISprite>();

	public void OnClickButton()
	{
	}

	void Update()
	{
	}
}
