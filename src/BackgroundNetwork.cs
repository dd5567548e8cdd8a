using UnityEngine;

/// <summary>
/// One of the nine background tiles laid out three by three around the local player. A tile that
/// falls more than one and a half tiles behind the player jumps three tiles ahead, so the player
/// always flies over the grid.
/// </summary>
public class BackgroundNetwork : MonoBehaviour
{
    public float tileSize = 20;

    private GameObject player;

    public void AssignBackground(string playerName)
    {
        player = GameObject.Find(playerName);
    }

    void LateUpdate()
    {
        if (player)
        {
            transform.position = new Vector3(transform.position.x + Wrap(player.transform.position.x - transform.position.x),
                transform.position.y + Wrap(player.transform.position.y - transform.position.y), transform.position.z);
        }
    }

    float Wrap(float distance)
    {
        if (distance > 1.5f * tileSize)
        {
            return 3 * tileSize;
        }
        if (distance < -1.5f * tileSize)
        {
            return -3 * tileSize;
        }
        return 0;
    }
}
