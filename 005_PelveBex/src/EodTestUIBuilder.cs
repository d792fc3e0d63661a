/*
 * Builds an NGUI table with one row per UIAtlas prefab under Resources "Atlas/". AtlasLoad finds
 * the row template and the table by scene object name when they are unset. It adds a child per
 * atlas, hands the atlas to EodTestAtlasCorner and lays out the table. AtlasClear destroys every
 * table child.
 */
using UnityEngine;
using System.Collections.Generic;

public class EodTestUIBuilder : MonoBehaviour {

	public static EodTestUIBuilder instance;

	public GameObject atlasUI;
	public UITable table;

	List<GameObject> atlasObjects = new List<GameObject>();

	public static EodTestUIBuilder Get {
		get {
			if (instance == null) {
				instance = new EodTestUIBuilder ();
			}
			return instance;
		}
	}

	public void AtlasLoad() {
		if (atlasUI == null) {
			atlasUI = GameObject.Find ("AtlasCorner").gameObject;
		}
		if (table == null) {
			table = GameObject.Find ("TableAtlas").GetComponent<UITable> ();
		}
		// LoadAll returns every asset in the folder; only GameObjects that carry a UIAtlas are
		// kept.
		var gameObjects = Resources.LoadAll ("Atlas/");
		List<UIAtlas> uiAtlas = new List<UIAtlas> ();
		foreach (var displayObject in gameObjects) {
			var go = displayObject as GameObject;
			var atlas = go != null ? go.GetComponent<UIAtlas> () : null;
			if (atlas == null) {
				continue;
			}
			uiAtlas.Add (atlas);
		}
		foreach (var atlas in uiAtlas) {
			GameObject go = NGUITools.AddChild (table.gameObject, atlasUI);
			go.name = atlas.name;
			go.GetComponent<EodTestAtlasCorner> ().SetAtlas (atlas);
			this.atlasObjects.Add (go);
		}
		// Lays the new rows out in this call.
		table.repositionNow = true;
		table.Reposition ();
	}

	public void AtlasClear() {
		if (table == null) {
			table = GameObject.Find ("TableAtlas").GetComponent<UITable> ();
		}
		// DestroyImmediate removes a child at once, so the loop walks from the last child down and
		// every remaining index stays valid.
		for (var i = table.transform.childCount - 1; i >= 0; i--) {
			DestroyImmediate (table.transform.GetChild (i).gameObject);
		}
	}
}
