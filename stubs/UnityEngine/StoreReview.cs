// A plain stand-in for the iOS store review, not the store: it prints that a review was asked for.
namespace UnityEngine.iOS
{
    public static class Device
    {
        public static bool RequestStoreReview()
        {
            Debug.Log("[store] review requested");
            return true;
        }
    }
}
