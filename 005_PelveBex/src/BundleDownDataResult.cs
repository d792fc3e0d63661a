/// <summary>
/// Carries one result state, list info, path, current and max counts, and progress.
/// </summary>
public struct BundleDownDataResult
{
    public eBundleDownResultState bundleDownState;
    public EodBundleListInfo      bundleListInfo;

    public string strPath;
    public int    curCount;
    public int    maxCount;
    public float  progress;
}
