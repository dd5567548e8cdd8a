using UnityEngine;

/// <summary>
/// On the bullet button: the button's event trigger calls SetCanFireTrue when it is pressed and
/// SetCanFireFalse when it is released, and while it is held the player fires every fireRate
/// seconds.
/// </summary>
public class BulletButtonController : MonoBehaviour
{
    public playerController player;
    public float fireRate = 0.1f;

    private bool canFire;
    private float nextFire;

    void Update()
    {
        // Scaled time: a paused game fires nothing.
        if (canFire && Time.time >= nextFire)
        {
            nextFire = Time.time + fireRate;
            player.GunFire();
        }
    }

    /// <summary>A hold ends when the button is hidden, as its release can no longer reach it.</summary>
    void OnDisable()
    {
        canFire = false;
    }

    public void SetCanFireTrue()
    {
        canFire = true;
    }

    /// <summary>
    /// Also called on respawn, so a hold that was never released before the death stops.
    /// </summary>
    public void SetCanFireFalse()
    {
        canFire = false;
    }
}
