/*
 * Holds the version and cache-space figures for a bundle update, with no logic.
 */
using UnityEngine;


public class EodBundleUpdateInfo
{
    public int AccessVersion;
    public int NeedCacheSpace;
    public int AdditionCacheSpace;
}
