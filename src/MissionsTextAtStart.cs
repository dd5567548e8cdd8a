/*
 * Shows the three objectives for the saved mission number for seven seconds. Each objective's
 * image stays visible only when its saved "Obj" flag is 1. Start skips mission 10, so the
 * completion text appears only when other code calls ShowText. ShowText fills in the texts and
 * starts a coroutine that hides all three boxes again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionsTextAtStart : MonoBehaviour
{
    public Text obj1;
    public Text obj2;
    public Text obj3;
    void Start()
    {
        // A missing key reads as 0, so a fresh save shows mission 0.
        if (PlayerPrefs.GetInt("missionNumber") != 10)
        {
            ShowText();
        }
    }
    /// <summary>
    /// Each call re-activates and rewrites the boxes and starts a new seven-second hide coroutine.
    /// Coroutines from earlier calls keep running and can hide the boxes sooner.
    /// </summary>
    public void ShowText()
    {
        obj1.gameObject.SetActive(true);
        obj2.gameObject.SetActive(true);
        obj3.gameObject.SetActive(true);
        // An objective counts as done only when its flag is exactly 1. Any other value, including
        // a missing key, disables the child Image. Nothing here enables the images again.
        if (PlayerPrefs.GetInt("Obj1") != 1)
        {
            obj1.gameObject.GetComponentInChildren<Image>().enabled = false;
        }
        if (PlayerPrefs.GetInt("Obj2") != 1)
        {
            obj2.gameObject.GetComponentInChildren<Image>().enabled = false;
        }
        if (PlayerPrefs.GetInt("Obj3") != 1)
        {
            obj3.gameObject.GetComponentInChildren<Image>().enabled = false;
        }
        // Numbers outside 0 to 10 match no case and leave whatever text the boxes already had.
        switch (PlayerPrefs.GetInt("missionNumber"))
        {
            case 0:
                {
                    obj1.text = "Collect 3 stars.";
                    obj2.text = "Destroy 3 planes.";
                    obj3.text = "Survive for 30 seconds.";
                }
                break;
            case 1:
                {
                    obj1.text = "Destroy 2 planes using bullets.";
                    obj2.text = "Collect 3 powerups.";
                    obj3.text = "Collide 2 missiles 1 times.";
                }
                break;
            case 2:
                {
                    obj1.text = "Destroy a plane with enemy missiles.";
                    obj2.text = "Destroy 2 planes with guided missiles.";
                    obj3.text = "Survive for 40 secs without firing.";
                }
                break;
            case 3:
                {
                    obj1.text = "Destroy 2 planes with enemy missiles.";
                    obj2.text = "Collect 5 powerups.";
                    obj3.text = "Destroy a plane using mine.";
                }
                break;
            case 4:
                {
                    obj1.text = "Destroy 2 planes with rockets.";
                    obj2.text = "Survive for 60 seconds without firing.";
                    obj3.text = "Destroy 4 planes with bullets.";
                }
                break;
            case 5:
                {
                    obj1.text = "Destroy 3 missiles using mines.";
                    obj2.text = "Collide 2 missiles 2 times.";
                    obj3.text = "Do not get hit before 30 seconds.";
                }
                break;
            case 6:
                {
                    obj1.text = "Survive for 80 seconds.";
                    obj2.text = "Destroy a plane using shield.";
                    obj3.text = "Destroy 2 planes using mines.";
                }
                break;
            case 7:
                {
                    obj1.text = "Survive after getting hit by 2 missiles.";
                    obj2.text = "Destroy 3 planes using rockets.";
                    obj3.text = "Destroy 6 planes using bullets.";
                }
                break;
            case 8:
                {
                    obj1.text = "Survive for 100 seconds.";
                    obj2.text = "Collide 2 missiles 8 times.";
                    obj3.text = "Destroy 3 enemy planes using mines.";
                }
                break;
            case 9:
                {
                    obj1.text = "Do not get hit before 50 seconds.";
                    obj2.text = "Destroy 8 planes using bullets.";
                    obj3.text = "Survive for 120 seconds.";
                }
                break;
            case 10:
                {
                    obj1.text = "All Missions Complete";
                    obj2.text = "All Missions Complete";
                    obj3.text = "All Missions Complete";
                }
                break;
        }
        StartCoroutine(DeactivateByTime());
    }
    /// <summary>
    /// Waits seven seconds of scaled time and then hides the boxes. The coroutine stops if this
    /// object is disabled or destroyed before then.
    /// </summary>
    IEnumerator DeactivateByTime()
    {
        yield return new WaitForSeconds(7);
        obj1.gameObject.SetActive(false);
        obj2.gameObject.SetActive(false);
        obj3.gameObject.SetActive(false);
    }
}
