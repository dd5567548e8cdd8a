using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On "FireButtons": connects the fire buttons to the local player's weapons and shows or hides
/// them as the player dies and respawns.
/// </summary>
public class WeaponsControllerNetwork : MonoBehaviour
{
    public GameObject bulletButton, mineButton, missileButton, rocketButton, sheildButton;

    /// <summary>
    /// Each button sends its command for the named player, which is the local one.
    /// </summary>
    public void AssignPlayer(string playerName)
    {
        PlayerShoot shoot = GameObject.Find(playerName).GetComponent<PlayerShoot>();
        bulletButton.GetComponent<Button>().onClick.AddListener(shoot.CmdFireBullet);
        mineButton.GetComponent<Button>().onClick.AddListener(shoot.CmdFireMine);
        missileButton.GetComponent<Button>().onClick.AddListener(shoot.CmdFireMissile);
        rocketButton.GetComponent<Button>().onClick.AddListener(shoot.CmdFireRocket);
        sheildButton.GetComponent<Button>().onClick.AddListener(shoot.CmdFireSheild);
    }

    public void DisableAllWeapons()
    {
        bulletButton.SetActive(false);
        mineButton.SetActive(false);
        missileButton.SetActive(false);
        rocketButton.SetActive(false);
        sheildButton.SetActive(false);
    }

    /// <summary>
    /// After a respawn the bullets come back with one special weapon picked at random.
    /// </summary>
    public void AssignRandomPower()
    {
        DisableAllWeapons();
        bulletButton.SetActive(true);
        GameObject[] powers = { mineButton, missileButton, rocketButton, sheildButton };
        powers[Random.Range(0, powers.Length)].SetActive(true);
    }
}
