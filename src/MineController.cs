using UnityEngine;

public class MineController : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 500 degrees per second around the z axis, independent of frame rate.
		transform.Rotate(0f,0f,500*Time.deltaTime);
	}

    void OnTriggerEnter(Collider other)
    {
        // Bullets and stars pass through; anything else that touches the mine removes it.
        if (other.tag == "bullet" || other.tag == "star")
        {

        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
