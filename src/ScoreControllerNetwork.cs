using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player's kill count, synced to every client. PlayerHealth adds one on the server for
/// each kill.
/// </summary>
public class ScoreControllerNetwork : NetworkBehaviour
{
    [SyncVar]
    public int score;

    public void AddScore()
    {
        score++;
    }
}
