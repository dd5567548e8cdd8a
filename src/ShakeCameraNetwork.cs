using UnityEngine;

/// <summary>
/// The multiplayer camera's shake when the local player dies (PlayerHealth enables it): three
/// jolts of 0.3 units a tenth of a second apart, then MainCameraScriptNetwork follows again and
/// this script disables itself.
/// </summary>
public class ShakeCameraNetwork : MonoBehaviour
{
    bool shakeBool = false;
    float time;
    int counter = 0;

    void Update()
    {
        if (Time.time <= time)
        {
            return;
        }
        time = Time.time + 0.1f;
        // Out on one step, back on the next; each outward step counts as one jolt.
        float step = shakeBool ? -0.3f : 0.3f;
        transform.position = new Vector3(transform.position.x + step, transform.position.y + step, transform.position.z);
        if (!shakeBool)
        {
            counter++;
        }
        shakeBool = !shakeBool;

        if (counter == 3)
        {
            GetComponent<MainCameraScriptNetwork>().enabled = true;
            counter = 0;
            shakeBool = false;
            enabled = false;
        }
    }
}
