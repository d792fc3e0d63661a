/*
 * Shrinks this object uniformly so a 1280x720 layout fits screens taller than 16:9. It recomputes
 * only when the screen size changes, in edit mode as well.
 */
using UnityEngine;

// 레터박스가 들어가는 것을 없애기 위해서 만든 스크립트
[ExecuteInEditMode]
public class UIScreenOnBaseWidth : MonoBehaviour {

    private const int width = 1280;
    private const int height = 720;

    private int savedHeight;
    private int savedWidth;

    void Update()
    {
        ProcessUIResolution();
    }

    private void ProcessUIResolution()
    {
        if (Screen.width != savedWidth || Screen.height != savedHeight)
        {
            float origianlRatio = Screen.height / (float)Screen.width;
            float originalDesignResolutionRatio = height / (float)width;

            // At 1280x1024 the scale is 0.5625 / 0.8 = 0.703; wider screens give more than 1,
            // which is clamped to 1.
            float scaleRatio = originalDesignResolutionRatio / origianlRatio;
            scaleRatio = scaleRatio > 1 ? 1 : scaleRatio;

            gameObject.transform.localScale = new Vector3(scaleRatio, scaleRatio, scaleRatio);

            savedWidth = Screen.width;
            savedHeight = Screen.height;
        }
    }
}
