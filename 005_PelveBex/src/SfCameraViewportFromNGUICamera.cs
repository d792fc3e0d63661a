/*
 * Makes this camera's viewport cover the screen rectangle between two markers as seen by a source
 * camera, and scales its orthographic size by the same height fraction, each frame in LateUpdate
 * and also in edit mode. The source falls back to UICamera.currentCamera in Start and then to any
 * UICamera found while still unset.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class SfCameraViewportFromNGUICamera : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;

    private Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();

        if (sourceCamera == null)
            sourceCamera = UICamera.currentCamera;
    }


    void LateUpdate()
    {
        if (sourceCamera == null)
            sourceCamera = FindNGUICamera();

        if (topLeft != null && bottomRight != null && sourceCamera != null)
        {
            Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // With a 1000x1000 screen, corners at screen (100,500) and (300,200) give the rect
            // (0.1, 0.2, 0.2, 0.3) and an orthographic size of fullSize * 0.3.
            Rect viewPortRect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height, (bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height); // Screen Resource + ViewPosX => Normalize
            float valueOrthographicSize = fullSize * viewPortRect.height;
            if (viewPortRect != mCam.rect)
                mCam.rect = viewPortRect;
            if (mCam.orthographicSize != valueOrthographicSize)
                mCam.orthographicSize = valueOrthographicSize;
        }
    }   

    private Camera FindNGUICamera()
    {
        UICamera ngui = UnityEngine.Object.FindObjectOfType<UICamera>();

        if (ngui != null)
        {
            return ngui.GetComponent<Camera>();
        }

        return null;

    }
}
