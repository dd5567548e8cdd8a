using UnityEngine;

/// <summary>
/// Follows the single-player plane, keeping the offset the camera had from it at Start.
/// PlayerDeath disables it while ShakeCamera shakes, and ShakeCamera enables it again.
/// </summary>
public class maincamerascript : MonoBehaviour {

    private GameObject player;
    private Vector3 offset;

    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        offset = transform.position - player.transform.position;
    }

    /// <summary>
    /// Follows in LateUpdate so the camera moves after the player has moved this frame.
    /// </summary>
    void LateUpdate () {
        if (player)
        {
            transform.position = player.transform.position + offset;
        }
    }
}
