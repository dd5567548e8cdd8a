using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the interstitial ad of the "video" placement when the game is over.
/// </summary>
public class AdsController : MonoBehaviour
{
    public void ShowAdsOnGameOver()
    {
        // Nothing is shown when no ad has loaded; the game-over panel stays either way.
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }
}
