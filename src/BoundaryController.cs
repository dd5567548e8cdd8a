using UnityEngine;

/// <summary>
/// Keeps the local plane inside the play area; PlayerNetworkManager enables it for the local
/// player only.
/// </summary>
public class BoundaryController : MonoBehaviour
{
    public float xMin, xMax, yMin, yMax;

    void LateUpdate()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), Mathf.Clamp(transform.position.y, yMin, yMax), transform.position.z);
    }
}
