/*
 * Fires its rigidbody along local right at speed and plays its sound once it is on-screen.
 */
using UnityEngine;

public class missileController : MonoBehaviour
{
    public float speed;
    void Start()
    {
        GetComponent<Rigidbody>().velocity = transform.right * speed;
    }
    void OnBecameVisible()
    {
        GetComponent<AudioSource>().Play();
    }
}
