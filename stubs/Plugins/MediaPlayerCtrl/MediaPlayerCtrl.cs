// Stands in for the Easy Movie Texture player (MediaPlayerCtrl): no video plays here, so a movie ends at once, on the first frame the player runs.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoEnd();
    public VideoEnd OnEnd;
    private bool ended;

    void Update()
    {
        if (ended || OnEnd == null) return;
        ended = true;
        OnEnd();
    }
}
