// Stands in for the IGAWorks live-ops pop-up listener types that LiveOpsPopupEventManagerPlugin hands to the Android side.
namespace IgaworksUnityAOS
{
    public interface IgawLiveOpsPopupUnityEventListener { }

    public class AJPLiveOpsPopupUnityEventListener
    {
        public readonly IgawLiveOpsPopupUnityEventListener listener;
        public AJPLiveOpsPopupUnityEventListener(IgawLiveOpsPopupUnityEventListener listener) { this.listener = listener; }
    }
}
