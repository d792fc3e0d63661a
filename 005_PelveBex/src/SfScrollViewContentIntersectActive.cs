/*
 * Shows only those grid children whose world positions fall inside a scroll panel's clip area,
 * widened by addRange, and hides the rest in every LateUpdate. The clip rectangle is read in Awake
 * and turned into local bounds by InitTransformMatrix, run in Start when
 * IsStartInitTransformMatrix is set and otherwise on the first Update; until then no child is
 * touched. Without a panel or with clipping off, the component removes itself.
 */
using UnityEngine;

public class SfScrollViewContentIntersectActive : MonoBehaviour
{
    bool IsInit;

    public UIPanel panel;
	public bool IsStartInitTransformMatrix;
    Vector4 clipRange;

    public Vector2 addRange;
    public UIGrid grid;
    Camera mCam;
    bool isActive;

    private Matrix4x4 mWorldToLocal = Matrix4x4.identity;
    private Vector2 mMin = Vector2.zero;
    private Vector2 mMax = Vector2.zero;

    private void Awake()
	{
        if (panel != null)
            clipRange = panel.baseClipRegion;	   
	}
	
	// Use this for initialization
	void Start ()
	{
        if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
        {
            Destroy(this);
            return;
        }

        mCam = UICamera.FindCameraForLayer(panel.gameObject.layer).GetComponent<Camera>();

        if(grid == null)
        {
            grid = gameObject.GetComponentInChildren<UIGrid>();
        }
        gameObject.GetComponentInChildren<UIScrollView>().onDragFinished += OnDragFinished;

        if(IsStartInitTransformMatrix)
        {
            InitTransformMatrix();
        }

    }

    void Update()
    {
        if (!IsInit)
        {
            InitTransformMatrix();
            return;
        }
    }

    private void LateUpdate()
    {
        if (IsInit)
            UpdateSlotItemVisible();
    }

    public void InitTransformMatrix()
    {
        // The world-to-local matrix is captured only here, so if this object moves later
        // InitTransformMatrix must run again for the bounds to match.
        mWorldToLocal = transform.worldToLocalMatrix;


        Vector2 size = new Vector2(clipRange.z, clipRange.w);
        if (size.x == 0f) size.x = (mCam == null) ? Screen.width : mCam.pixelWidth;
        if (size.y == 0f) size.y = (mCam == null) ? Screen.height : mCam.pixelHeight;
        size *= 0.5f;
        // A clip range of (0,0,400,300) gives bounds (-200,-150) to (200,150), which addRange
        // (50,0) widens to (-250,-150) to (250,150); a zero width or height takes the camera's, or
        // the screen's, pixel size.
        mMin.x = clipRange.x - size.x;
        mMin.y = clipRange.y - size.y;
        mMax.x = clipRange.x + size.x;
        mMax.y = clipRange.y + size.y;

        // 최대, 최소 범위에 추가 범위를 더해주는 코드
        mMin.x -= addRange.x;
        mMax.x += addRange.x;
        mMin.y -= addRange.y;
        mMax.y += addRange.y;

        IsInit = true;
    }

    void UpdateSlotItemVisible()
    {
        foreach (Transform child in grid.transform)
        {
            isActive = IsActive(child.position);
            
            if (NGUITools.GetActive(child.gameObject) != isActive)
                NGUITools.SetActive(child.gameObject, isActive);
        }
    }

    private bool IsActive(Vector3 worldPos)
    {
        Vector3 viewPos = mWorldToLocal.MultiplyPoint3x4(worldPos);

        if (viewPos.x < mMin.x) return false;
        if (viewPos.y < mMin.y) return false;
        if (viewPos.x > mMax.x) return false;
        if (viewPos.y > mMax.y) return false;
        return true;
    }

    void OnDragFinished()
    {
        panel.Refresh();
    }
}
