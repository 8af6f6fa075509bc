using UnityEngine;

/// <summary>
/// As a MonoBehaviour, it must sit on a GameObject.
/// </summary>
public class iOSReviewRequest : MonoBehaviour
{
    /// <summary>
    /// Asks the store for a review.
    /// </summary>
    public void Request()
    {
        UnityEngine.iOS.Device.RequestStoreReview();
    }
}
