/*
 * Describes one asset bundle as a ScriptableObject: the bundle takes the asset's own name, and
 * each entry holds one asset name with a separate object per platform target, plus flags for
 * dependencies and compression.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex
{
    public class SfAssetContainer : ScriptableObject
    {
        public static PlatformTarget platform = default(PlatformTarget);

        public string description = "간단한 설명을 추가";
        public bool dependencies = true;
        public bool compressed = true;
        public List<SfAssetData> assets = new List<SfAssetData>();

        public string bundleName
        {
            get
            {
                return name;
            }
        }
    }

    [System.Serializable]
    public class SfAssetData
    {
        public string assetName;
        public List<SfAssetPair> assetPair = new List<SfAssetPair>();
    }

    [System.Serializable]
    public class SfAssetPair
    {
        public PlatformTarget bt;
        public Object asset;
    }
}
