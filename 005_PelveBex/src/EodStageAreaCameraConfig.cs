/*
 * Holds a camera configuration and a flag for a stage area, placed under the Eod component menu.
 */
using UnityEngine;
[AddComponentMenu("Eod/EodStageAreaCameraConfig")]

public sealed class EodStageAreaCameraConfig : MonoBehaviour {
    public bool useCustomCameraView = false;
    public PelveBex.EvilOfDarkness.Client.CameraConfiguration cameraConfig;
}
