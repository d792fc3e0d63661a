/*
 * Serializable pair of a bundle file path and its hash string.
 */
using UnityEngine;



[System.Serializable]
public class AssetBundleHashInfo
{
	public string filePath = string.Empty;
	public string fileHash = string.Empty;
}
