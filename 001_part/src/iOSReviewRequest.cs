using UnityEngine;

/// <summary>
/// As a MonoBehaviour, it must sit on a GameObject.
/// </summary>
public class iOSReviewRequest : MonoBehaviour
{
    /// <summary>
    /// Empty body, so calling this has no effect.
    /// </summary>
    public void Request()
    {
    }
}
