using UnityEngine;
using UnityEngine.Networking;

public class BulletControllerNetwork : NetworkBehaviour
{
    [SyncVar]
    public string powerName;

    public float speed = 30;

    /// <summary>
    /// Runs on every client after spawn, with powerName already received. Velocity along local
    /// right is set locally, not synced.
    /// </summary>
    public override void OnStartClient() {
        transform.name = powerName;
        GetComponent<Rigidbody>().velocity = transform.right * speed;
    }
}
