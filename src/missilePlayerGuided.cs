/*
 * Drives a player-fired homing missile. Start picks the sprite and trail prefab from the saved
 * "select" value. Update drops trail objects and, after 0.2 seconds, steers toward the first
 * object found tagged "Enemy", flying straight when there is none. The missile destroys itself
 * when it touches an enemy.
 */
using UnityEngine;

public partial class missilePlayerGuided : MonoBehaviour
{
    public int blinkSpeed;
    private int counter;

    public Sprite missile1;
    public Sprite missile2;
    public Sprite missile3;
    public Sprite missile4;
    public Sprite missile5;

    public float maxForward;
    public float mRotspeed;

    private Vector2 dir;
    private float angle;

    private float wait;

    public GameObject missileTrail1, missileTrail2, missileTrail3, missileTrail4, missileTrail5;
    private GameObject missileTrailPrefab, target;
    void Start()
    {
        // The choice is stored as a float and truncated, so 3.7 picks skin 3.
        switch ((int)PlayerPrefs.GetFloat("select"))
        {
            case 1:
                GetComponent<SpriteRenderer>().sprite = missile1;
                missileTrailPrefab = missileTrail1;
                break;
            case 2:
                GetComponent<SpriteRenderer>().sprite = missile2;
                missileTrailPrefab = missileTrail2;
                break;
            case 3:
                GetComponent<SpriteRenderer>().sprite = missile3;
                missileTrailPrefab = missileTrail3;
                break;
            case 4:
                GetComponent<SpriteRenderer>().sprite = missile4;
                missileTrailPrefab = missileTrail4;
                break;
            case 5:
                GetComponent<SpriteRenderer>().sprite = missile5;
                missileTrailPrefab = missileTrail5;
                break;
        }
        wait = Time.timeSinceLevelLoad;
        GetComponent<Rigidbody>().velocity = 16f * transform.right;
        // The target is looked up only once. If it is destroyed, Unity's null check in Update
        // returns the missile to straight flight.
        target = GameObject.FindGameObjectWithTag("Enemy");
    }
    void Update()
    {
        // Trail objects spawn every blinkSpeed+1 frames, as in the enemy missile.
        if (counter < blinkSpeed)
        {
            counter++;
        }
        else
        {
            Instantiate(missileTrailPrefab, transform.position - transform.right / 2, transform.rotation);
            counter = 0;
        }

        // This delay is shorter than the enemy missile's half second, so player missiles start
        // homing sooner.
        if (Time.timeSinceLevelLoad > wait + .2f && target != null)
        {
            dir = target.transform.position - transform.position;
            angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            Quaternion toRotation = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation, Time.deltaTime * mRotspeed);
            GetComponent<Rigidbody>().velocity = maxForward * transform.right;
        }
        else
        {
            GetComponent<Rigidbody>().velocity = 16f * transform.right;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            Destroy(this.gameObject);
        }
    }
}
