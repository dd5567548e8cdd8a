/*
 * Drives an enemy homing missile. It flies straight for half a second, then turns toward the
 * object tagged "Player" at a capped rate, dropping trail objects as it goes. Its tag is "temp"
 * for two seconds and "missile1" after that. Hitting the player, another missile, a mine or a
 * shield explodes and deactivates it. Missile and mine hits also report to the player's controller
 * in certain missions.
 */
using UnityEngine;
using System.Collections;

public partial class missileController1 : MonoBehaviour
{
    /// <summary>
    /// A trail spawns every blinkSpeed+1 frames, so 3 gives one every fourth frame and 0 gives one
    /// every frame.
    /// </summary>
    public int blinkSpeed;
    private int counter;

    public float maxForward;
    public float mRotspeed;

    private Vector2 dir;
    private float angle;

    private float wait;

    public GameObject missileTrailPrefab, SmallExplosion;
    private GameObject target;

    public void Start()
    {
        wait = Time.timeSinceLevelLoad;
        GetComponent<Rigidbody>().velocity = 16f * transform.right;
        target = GameObject.FindGameObjectWithTag("Player");
        // The collision check accepts "temp" as a missile tag, so missiles already count as
        // missiles during their first two seconds.
        this.gameObject.tag = "temp";
        StartCoroutine(TagChange());
    }
    void Update()
    {
        if (counter < blinkSpeed)
        {
            counter++;
        }
        else
        {
            Instantiate(missileTrailPrefab, transform.position - transform.right / 2, transform.rotation);
            counter = 0;
        }

        if (Time.timeSinceLevelLoad > wait + .5f)
        {
            dir = target.transform.position - transform.position;
            angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            Quaternion toRotation = Quaternion.AngleAxis(angle, Vector3.forward);
            // RotateTowards caps the turn at mRotspeed degrees per second; 90 allows at most 1.5
            // degrees per frame at 60 frames per second. The velocity is then re-aimed along the
            // new heading.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation, Time.deltaTime * mRotspeed);
            GetComponent<Rigidbody>().velocity = maxForward * transform.right;
        }
        else
        {
            GetComponent<Rigidbody>().velocity = 16f * transform.right;
        }
    }
    IEnumerator TagChange()
    {
        yield return new WaitForSeconds(2);
        this.gameObject.tag = "missile1";
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Explosion();
            gameObject.SetActive(false);
        }
        if (other.tag == "missile1" || other.tag == "temp")
        {
            // A collision counts toward the player's controller only in missions 1, 5 and 8, and
            // only until the related objective flag is 1. The missile explodes either way.
            switch (PlayerPrefs.GetInt("missionNumber"))
            {
                case 1:
                    if (PlayerPrefs.GetInt("Obj3") != 1)
                    {
                        target.GetComponent<playerController>().MissileCollide();
                    }
                    break;

                case 5:
                    if (PlayerPrefs.GetInt("Obj2") != 1)
                    {
                        target.GetComponent<playerController>().MissileCollide();
                    }
                    break;

                case 8:
                    if (PlayerPrefs.GetInt("Obj2") != 1)
                    {
                        target.GetComponent<playerController>().MissileCollide();
                    }
                    break;
            }
            Explosion();
            gameObject.SetActive(false);
        }
        if (other.tag == "mine")
        {
            switch (PlayerPrefs.GetInt("missionNumber"))
            {
                case 5:
                    if (PlayerPrefs.GetInt("Obj1") != 1)
                    {
                        target.GetComponent<playerController>().EnemyDeathCounter1();
                    }
                    break;
            }
            Explosion();
            gameObject.SetActive(false);
        }
        if (other.tag == "sheild")
        {
            Explosion();
            gameObject.SetActive(false);
        }
    }

    void Explosion()
    {
        GameObject dup = Instantiate(SmallExplosion, transform.position, Quaternion.identity);
        dup.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
        Destroy(dup, 2);
    }
}
