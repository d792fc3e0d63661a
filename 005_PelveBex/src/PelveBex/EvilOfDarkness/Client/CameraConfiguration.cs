namespace PelveBex.EvilOfDarkness.Client
{
    [System.Serializable]
    public class CameraConfiguration
    {
        /// <summary>
        /// Only the reviseViewPoint field is read by the camera actions shown; it is added to every
        /// look-at position before the camera is placed.
        /// </summary>
        public float cameraDistanceMin;      // 메인화면에서의 Target 과의 Distance
        public float cameraDistanceMax;      // 줌인을 최대로 하였을경우 Target과의 Distance

        public float gameResultCameraDistance;

        public UnityEngine.Vector3 cameraReviseViewPoint;
        public UnityEngine.Vector3 cameraViewAngles;
    }
}
