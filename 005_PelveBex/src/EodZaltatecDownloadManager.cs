/*
 * Plain data holders for asynchronous bundle downloading. One carries a download result state, its
 * bundle info file type and full path. The other describes one bundle's list entry.
 */
using UnityEngine;

#region 비동기 다운로딩 구조
public class BundleInfoResult
{
    public eBundleDownResultState   m_eResultState;
    public eBundleInfoFileType      m_eBundleInfoFileType;
    public string                   m_strFullPath;
}

public class EodBundleListInfo
{
    public string                   BundlePath;                 // 경로
    public string                   BundleName;                 // 번들 파일 이름
    public int                      Version;                    // 버전
    public eBundleUpdateState       UpdateState;                // 번들 파일 상태
}
#endregion
