/*
 * Moves the on-screen weapon buttons to one side at startup, based on a saved preference: the
 * right side when "controlsPos" is 1 and the left side otherwise.
 */
using UnityEngine;

public partial class JoystickPositionController : MonoBehaviour
{
    public GameObject bulletButton, mineButton, missileButton, rocketsButton, speedBoostButton;

    void Start()
    {
        // GetInt returns 0 when the key is missing, so the left-hand layout is the default.
        if (PlayerPrefs.GetInt("controlsPos") == 1)
        {
            // X is a fraction of the screen width in pixels. On a 1920-wide screen the bullet
            // button goes to 1728 and the other weapons to 1440. Every button takes the bullet
            // button's y.
            bulletButton.transform.position = new Vector2((9 * Screen.width) / 10f, bulletButton.transform.position.y);
            mineButton.transform.position = new Vector2((7.5f * Screen.width) / 10, bulletButton.transform.position.y);
            missileButton.transform.position = new Vector2((7.5f * Screen.width) / 10, bulletButton.transform.position.y);
            rocketsButton.transform.position = new Vector2((7.5f * Screen.width) / 10, bulletButton.transform.position.y);
            // The speed boost button is optional and is skipped when unassigned.
            if (speedBoostButton != null)
            {
                speedBoostButton.transform.position = new Vector2((9 * Screen.width) / 10, speedBoostButton.transform.position.y);
            }
        }
        else
        {
            // This is the mirrored layout: on a 1920-wide screen the positions are 192 and 480.
            bulletButton.transform.position = new Vector2((1 * Screen.width) / 10f, bulletButton.transform.position.y);
            mineButton.transform.position = new Vector2((2.5f * Screen.width) / 10, bulletButton.transform.position.y);
            missileButton.transform.position = new Vector2((2.5f * Screen.width) / 10, bulletButton.transform.position.y);
            rocketsButton.transform.position = new Vector2((2.5f * Screen.width) / 10, bulletButton.transform.position.y);
            if (speedBoostButton != null)
            {
                speedBoostButton.transform.position = new Vector2((1 * Screen.width) / 10, speedBoostButton.transform.position.y);
            }
        }
    }
}
