/*
 * Drives the main menu scene. On Start it counts one more game, restores the mute and music
 * buttons, rebuilds the plane carousel from its saved position, and shows the star and high-score
 * totals. Nearly all lasting state lives in PlayerPrefs keys: the star balance, per-plane unlock
 * flags, the selected plane, the carousel slot, the mission number and three objective flags. The
 * carousel and upgrade panel pass a plane index through the unlock field. A star purchase that
 * falls short goes to spawnError, which wires the error panel to IAPManager. Rewarded ads record
 * their purpose in the ad field, which HandleShowResult reads to grant stars, skip objectives and
 * advance missions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

using GooglePlayGames;

public partial class LoadSceneOnClick : MonoBehaviour
{

    /// <summary>
    /// Text labels assigned in the Inspector; scoreStar shows the star balance, and the three
    /// missionsPanelText labels hold the current mission's objectives.
    /// </summary>
    public Text highScore, scoreStar,loadingText,adsPanelText,missionsPanelText1,missionsPanelText2,missionsPanelText3,upgradePanelText,quotes,missionSetText;
    /// <summary>
    /// unlock is the plane the carousel or upgrade panel is on (1 red, 2 blue, 3 enemy, 4 green, 5
    /// black) and drives UnlockButton and UnlockButtonBigFunction; ad is the reward pending for the
    /// next finished video (1 to 3 skip that objective, 4 gives 50 stars).
    /// </summary>
    public int unlock,ad;
    /// <summary>
    /// Scene objects wired in the Inspector; the redp, bluep, enemyp, greenp and blackp images
    /// double as the carousel entries and as sprite sources for the error and upgrade panels.
    /// </summary>
    public GameObject aboutPanel, adBack, adPanel, blackp, blackPlaneShop, bluep, bluePlaneShop, check1, check2, check3, controlsPanel, creditsPanel, enemyp, errorPanel, exitPanel, greenp, greenPlaneShop, iapPanel, mainPanel, missionsPanel, musicOffBtn, muteBtn, okAd, playBtn, rateUsPanel, redp, redPlaneShop, skip1, skip2, skip3, unlockButton, unlockButtonBig, up10, up11, up12, up5, up7, up8, up9, upgradePanel, upgradePanelImage;

    void Start()
    {
        

       // The handler only stores the remote flag in PlayerPrefs, and SpawnRateUsPanel reads that
       // key only here in Start. A value that arrives after this point therefore takes effect at
       // the next Start.
       RemoteSettings.Updated += HandleRemoteSettingsUpdate;

        // Counts one game for each time this menu starts; SpawnRateUsPanel compares the count with
        // targetNumberOfGames, and CancelRateUs may reset it.
        PlayerPrefs.SetInt("numberOfGames", PlayerPrefs.GetInt("numberOfGames")+1);
        
        // A missing key reads as 0, so on a fresh install the target is raised to 2 and the rate
        // prompt cannot appear on the first start.
        if (PlayerPrefs.GetInt("targetNumberOfGames") < 2)
        {
            PlayerPrefs.SetInt("targetNumberOfGames", 2);
        }
        
        SpawnRateUsPanel();
        // Restores normal game speed. LoadByIndex waits with WaitForSeconds, which runs on scaled
        // time and would never finish at a time scale of 0.
        Time.timeScale = 1;

        // audio == 1 means muted, as written by muteAudio; only the global listener volume and the
        // button are set here.
        if (PlayerPrefs.GetInt("audio") == 1)
        {
            AudioListener.volume = 0;

            muteBtn.SetActive(true);
        }
        // music == 1 means music off (see musicOff); only the button is restored here, and the
        // camera's AudioSource is left as it is.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicOffBtn.SetActive(true);
        }

        // set is the saved carousel slot (0 red, 1 blue, 2 enemy, 3 green, 4 black). It is stepped
        // back one and scrollRight is called, which moves it forward again and runs that slot's
        // setup. For example, a saved 3 becomes 2, and scrollRight's set == 2 branch shows the
        // green plane and stores 3.
        if (PlayerPrefs.GetFloat("set") != 0)
        {
            PlayerPrefs.SetFloat("set", PlayerPrefs.GetFloat("set") - 1);
            scrollRight();
        }
        else
        {
            // At slot 0 the red plane is selected (select 1) and placed in the y = 190 display
            // slot that every carousel branch uses.
            PlayerPrefs.SetFloat("select", 1);
            redp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 190f, 0f);
        }

        // Any one plane flag set to 1 hides unlockButton; the four checks are independent, so
        // several true flags just hide it repeatedly.
        if (PlayerPrefs.GetFloat("checkGreen") == 1)
        {
            unlockButton.SetActive(false);
        }
        if(PlayerPrefs.GetFloat("checkBlue") == 1)
        {
            unlockButton.SetActive(false);
        }
        if (PlayerPrefs.GetFloat("checkBlack") == 1)
        {
            unlockButton.SetActive(false);
        }
        if (PlayerPrefs.GetFloat("checkEnemy") == 1)
        {
            unlockButton.SetActive(false);
        }

        // Concatenating with an empty string turns the stored float into display text; a missing
        // key shows 0.
        highScore.text = "" + PlayerPrefs.GetFloat("Highscore");
        scoreStar.text = "" + PlayerPrefs.GetFloat("scoreStar");
       
    }

   public void HandleRemoteSettingsUpdate()
    {
        // Copies the remote RateFlag integer into rateUsFlag, the first of the three conditions
        // SpawnRateUsPanel checks.
        PlayerPrefs.SetInt("rateUsFlag", RemoteSettings.GetInt("RateFlag"));
        
    }
    /// <summary>
    /// Shows the rate prompt only when the remote flag is 1, the player has not rated (rated is set
    /// by RateUsCall), and the game count has reached the target; CancelRateUs moves that target
    /// further out.
    /// </summary>
    private void SpawnRateUsPanel()
    {
        // Prints the four values run together with no separator, for example "1024" for flag 1,
        // rated 0, 2 games and target 4.
        Debug.Log( PlayerPrefs.GetInt("rateUsFlag")+ "" + PlayerPrefs.GetInt("rated") + ""  + PlayerPrefs.GetInt("numberOfGames") + "" + PlayerPrefs.GetInt("targetNumberOfGames"));
        if (PlayerPrefs.GetInt("rateUsFlag") == 1 && PlayerPrefs.GetInt("rated") == 0
            && PlayerPrefs.GetInt("numberOfGames") >=PlayerPrefs.GetInt("targetNumberOfGames"))
        {
            rateUsPanel.SetActive(true);
        }
    }

    public void MoreGames()
    {
        // Opens an external store page in the device's browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.moregames");
    }

    public void loadScene()
    {
        // Starts the main panel's exit animation through its anim1 parameter; the coroutine then
        // delays the scene change so it can play.
        mainPanel.GetComponent<Animator>().SetBool("anim1", true);
        StartCoroutine(LoadByIndex());

    }
    /// <summary>
    /// Shows the loading text and a random quote, waits 2 scaled seconds, then loads build index 1.
    /// Stopping or disabling this object before then cancels the load.
    /// </summary>
    IEnumerator LoadByIndex()
    {
        loadingText.text = "Loading...";
        Quotes();
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(1);

    }
    void Update()
    {
        // On Android the back button arrives as KeyCode.Escape. The exit dialog only opens while
        // the main panel is active, so back does nothing on sub-panels.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(mainPanel.activeInHierarchy==true){
                ShowExitDialog();

            }
        }
    }

    void ShowExitDialog()
    {
        exitPanel.SetActive(true);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void CancelExit()
    {
        exitPanel.SetActive(false);
    }

    /// <summary>
    /// Hides the rate prompt and pushes the next prompt out to five times the current game count,
    /// capped by a reset. For example, 4 games gives a target of 20. 11 games gives 55, which is
    /// over 50, so the count resets to 0 and the target becomes 30.
    /// </summary>
    public void CancelRateUs()
    {
        rateUsPanel.SetActive(false);

        int numberOfGames = PlayerPrefs.GetInt("numberOfGames");
        int targetNumberOfGames = numberOfGames * 5;
        if (targetNumberOfGames > 50)
        {
            
            PlayerPrefs.SetInt("numberOfGames", 0);
            PlayerPrefs.SetInt("targetNumberOfGames", 30);
        }
        else
        {
            PlayerPrefs.SetInt("targetNumberOfGames", targetNumberOfGames);
        }
    }
    /// <summary>
    /// Buys the green plane for 10000 stars. With 12000 stars the balance drops to 2000, checkGreen
    /// is set, both unlock buttons are hidden, play is shown and select becomes 2. With fewer
    /// stars, spawnError(3) offers the paid purchase instead.
    /// </summary>
    public void PlaneGreen()
    {

        if (PlayerPrefs.GetFloat("scoreStar") >= 10000)
        {
            PlayerPrefs.SetFloat("scoreStar", PlayerPrefs.GetFloat("scoreStar") - 10000);
            scoreStar.text = "" + PlayerPrefs.GetFloat("scoreStar");

            PlayerPrefs.SetFloat("checkGreen", 1);
            unlockButton.SetActive(false);
            unlockButtonBig.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 2);
             // Reporting 100 percent unlocks the Google Play Games achievement; the callback only
             // logs whether the report succeeded.
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_GREEN_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else
        {
            spawnError(3);

        }
        


    }

    /// <summary>
    /// Same flow as PlaneGreen for the enemy plane: costs 5000 stars, sets checkEnemy, select 3,
    /// and falls back to spawnError(2).
    /// </summary>
    public void PlaneEnemy()
    {
        if (PlayerPrefs.GetFloat("scoreStar") >= 5000)
        {
            PlayerPrefs.SetFloat("scoreStar", PlayerPrefs.GetFloat("scoreStar") - 5000);
            scoreStar.text = "" + PlayerPrefs.GetFloat("scoreStar");
            PlayerPrefs.SetFloat("checkEnemy", 1);
            unlockButton.SetActive(false);
          unlockButtonBig.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 3);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_ENEMY_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else
        {
            spawnError(2);
        }
        

    }

    /// <summary>
    /// Same flow for the black plane: costs 20000 stars, sets checkBlack, select 4, and falls back
    /// to spawnError(4).
    /// </summary>
    public void PlaneBlack()
    {
        
        if (PlayerPrefs.GetFloat("scoreStar") >= 20000)
        {
            PlayerPrefs.SetFloat("scoreStar", PlayerPrefs.GetFloat("scoreStar") - 20000);
            scoreStar.text = "" + PlayerPrefs.GetFloat("scoreStar");
            PlayerPrefs.SetFloat("checkBlack", 1);
            unlockButtonBig.SetActive(false);
            unlockButton.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 4);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_BLACK_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else
        {
            spawnError(4);
        }
        

    }

    /// <summary>
    /// Same flow for the blue plane: costs 2000 stars, sets checkBlue, select 5, and falls back to
    /// spawnError(1).
    /// </summary>
    public void PlaneBlue()
    {

        if (PlayerPrefs.GetFloat("scoreStar") >= 2000)
        {
            PlayerPrefs.SetFloat("scoreStar", PlayerPrefs.GetFloat("scoreStar") - 2000);
            scoreStar.text = "" + PlayerPrefs.GetFloat("scoreStar");
            
            PlayerPrefs.SetFloat("checkBlue", 1);
            unlockButton.SetActive(false);
            unlockButtonBig.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 5);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_BLUE_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else
        {
            spawnError(1);
        }
        
    }

    /// <summary>
    /// Turns the error panel into a paid-purchase offer for one plane: i = 1 blue, 2 enemy, 3
    /// green, 4 black, matching IAPManager.GetPrice and the ids IapUnlock receives. The panel's
    /// children are used by position: child 0 shows the plane sprite, child 4 is the buy button and
    /// child 5 shows the price. Any other i leaves the previous sprite and price and an empty buy
    /// button.
    /// </summary>
    public void spawnError(int i)
    {

        errorPanel.SetActive(true);
        // Clears runtime listeners first, so reopening the panel for another plane does not leave
        // the earlier plane's buy handler attached. Listeners set in the Inspector are not removed
        // by this call.
        errorPanel.transform.GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
        switch(i)
        {
            case 1:
                errorPanel.transform.GetChild(0).GetComponent<Image>().sprite = bluep.GetComponent<Image>().sprite;
                errorPanel.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(GetComponent<IAPManager>().BuyPlaneBlue);
                errorPanel.transform.GetChild(5).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(1);
                break;
            case 2:
                errorPanel.transform.GetChild(0).GetComponent<Image>().sprite = enemyp.GetComponent<Image>().sprite;
                // The enemy plane is sold through IAPManager's BuyPlaneRed, and IapUnlock stores
                // it under iapRed.
                errorPanel.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(GetComponent<IAPManager>().BuyPlaneRed);
                errorPanel.transform.GetChild(5).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(2);
                break;
            case 3:
                errorPanel.transform.GetChild(0).GetComponent<Image>().sprite = greenp.GetComponent<Image>().sprite;
                errorPanel.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(GetComponent<IAPManager>().BuyPlaneGreen);
                errorPanel.transform.GetChild(5).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(3);
                break;
            case 4:
                errorPanel.transform.GetChild(0).GetComponent<Image>().sprite = blackp.GetComponent<Image>().sprite;
                errorPanel.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(GetComponent<IAPManager>().BuyPlaneBlack);
                errorPanel.transform.GetChild(5).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(4);
                break;

        }
       
    }
    public void missionButton()
    {
        missionsPanel.SetActive(true);
        mainPanel.SetActive(false);
        missionsMenu();
    }
    /// <summary>
    /// Fills the missions panel from missionNumber; the heading shows it plus one, for example 0
    /// gives "Mission 1".
    /// </summary>
    public void missionsMenu()
    {
        missionSetText.text = "Mission " + (PlayerPrefs.GetInt("missionNumber") + 1);

        // Only turns a check on and its skip button off. Nothing here turns checks back off, so
        // HandleShowResult hides them itself when it resets the objectives.
        if (PlayerPrefs.GetInt("Obj1") == 1)
        {
            check1.SetActive(true);
            skip1.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Obj2") == 1)
        {
            check2.SetActive(true);
            skip2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Obj3") == 1)
        {
            check3.SetActive(true);
            skip3.SetActive(false);
        }
        // Missions 0 to 9 each have three objective texts; 10 replaces the heading with the
        // completion message; any other value leaves the labels as they were.
        switch (PlayerPrefs.GetInt("missionNumber"))
        {
            case 0:
                missionsPanelText1.text = "Collect 3 stars.";
                missionsPanelText2.text = "Destroy 3 planes.";
                missionsPanelText3.text = "Survive for 30 seconds.";
                break;
            case 1:
                missionsPanelText1.text = "Destroy 2 planes using bullets.";
                missionsPanelText2.text = "Collect 3 powerups.";
                missionsPanelText3.text = "Collide 2 missiles 1 times.";
                break;
            case 2:
                missionsPanelText1.text = "Destroy a plane with enemy missiles.";
                missionsPanelText2.text = "Destroy 2 planes with guided missiles.";
                missionsPanelText3.text = "Survive for 40 secs without firing.";
                break;
            case 3:
                missionsPanelText1.text = "Destroy 2 planes with enemy missiles.";
                missionsPanelText2.text = "Collect 5 powerups.";
                missionsPanelText3.text = "Destroy a plane using mine.";
                break;
            case 4:
                missionsPanelText1.text = "Destroy 2 planes with rockets.";
                missionsPanelText2.text = "Survive for 60 seconds without firing.";
                missionsPanelText3.text = "Destroy 4 planes with bullets.";
                break;
            case 5:
                missionsPanelText1.text = "Destroy 3 missiles using mines.";
                missionsPanelText2.text = "Collide 2 missiles 2 times.";
                missionsPanelText3.text = "Do not get hit before 30 seconds.";
                break;
            case 6:
                missionsPanelText1.text = "Survive for 80 seconds.";
                missionsPanelText2.text = "Destroy a plane using shield.";
                missionsPanelText3.text = "Destroy 2 planes using mines.";
                break;
            case 7:
                missionsPanelText1.text = "Survive after getting hit by 2 missiles.";
                missionsPanelText2.text = "Destroy 3 planes using rockets.";
                missionsPanelText3.text = "Destroy 6 planes using bullets.";
                break;
            case 8:
                missionsPanelText1.text = "Survive for 100 seconds.";
                missionsPanelText2.text = "Collide 2 missiles 8 times.";
                missionsPanelText3.text = "Destroy 3 enemy planes using mines.";
                break;
            case 9:
                missionsPanelText1.text = "Do not get hit before 50 seconds.";
                missionsPanelText2.text = "Destroy 8 planes using bullets.";
                missionsPanelText3.text = "Survive for 120 seconds.";
                break;
            case 10:
                missionSetText.text = "Congrats!";
                missionsPanelText1.text = "All Missions Complete";
                missionsPanelText2.text = "All Missions Complete";
                missionsPanelText3.text = "All Missions Complete";
                break;
            
        }
       

        
    }

    public void Credits()
    {
        creditsPanel.SetActive(true);
        mainPanel.SetActive(false);
    }
    /// <summary>
    /// Before opening the shop, sets each plane entry from its unlock flag. Unlocked entries hide
    /// child 0 and label child 1 "Unlocked"; the others show the store price from GetPrice, using
    /// the same 1 to 4 numbering as spawnError.
    /// </summary>
    public void IAP()
    {

        if (PlayerPrefs.GetFloat("checkBlue") == 1)
        {
            bluePlaneShop.transform.GetChild(0).gameObject.SetActive(false);
            bluePlaneShop.transform.GetChild(1).GetComponent<Text>().text = "Unlocked";
        }
        else
        {
            bluePlaneShop.transform.GetChild(1).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(1);
        }

        if (PlayerPrefs.GetFloat("checkEnemy") == 1)
        {
            redPlaneShop.transform.GetChild(0).gameObject.SetActive(false);
            redPlaneShop.transform.GetChild(1).GetComponent<Text>().text = "Unlocked";
        }else
        {
            redPlaneShop.transform.GetChild(1).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(2);
        }
        if (PlayerPrefs.GetFloat("checkGreen") == 1)
        {
            greenPlaneShop.transform.GetChild(0).gameObject.SetActive(false);
            greenPlaneShop.transform.GetChild(1).GetComponent<Text>().text = "Unlocked";
        }
        else
        {
            greenPlaneShop.transform.GetChild(1).GetComponent<Text>().text = GetComponent<IAPManager>().GetPrice(3);
        }
        if (PlayerPrefs.GetFloat("checkBlack") == 1)
        {
            blackPlaneShop.transform.GetChild(0).gameObject.SetActive(false);
            blackPlaneShop.transform.GetChild(1).GetComponent<Text>().text = "Unlocked";
        }
        else
        {
            blackPlaneShop.transform.GetChild(1).GetComponent<Text>().text =GetComponent<IAPManager>().GetPrice(4);
        }


        iapPanel.SetActive(true);
        mainPanel.SetActive(false);
    }

    public void about()
    {
        aboutPanel.SetActive(true);
        mainPanel.SetActive(false);
    }
    /// <summary>
    /// Loads build index 2 at once, with no animation or loading delay.
    /// </summary>
    public void Multiplayer()
    {
     
        SceneManager.LoadScene(2);
    }

    public void ControlsPanel()
    {
        controlsPanel.SetActive(true);
        mainPanel.SetActive(false);
        // FlipButtonsUI is called after the panel is activated, so its component sits on an active
        // object.
        controlsPanel.GetComponent<FlipButtonsUI>().Flip();
    }

    /// <summary>
    /// Shared back handler: hides every sub-panel and returns to the main panel. exitPanel and
    /// rateUsPanel have their own close handlers and are not touched.
    /// </summary>
    public void back()
    {
        aboutPanel.SetActive(false);
        creditsPanel.SetActive(false);
        iapPanel.SetActive(false);
        errorPanel.SetActive(false);
        controlsPanel.SetActive(false);
        mainPanel.SetActive(true);
        adPanel.SetActive(false);
        missionsPanel.SetActive(false);
        upgradePanel.SetActive(false);
    }

    /// <summary>
    /// Moves the carousel one slot right, from set n to n+1, and does nothing at slot 4. The plane
    /// leaving is parked at y = 1000 and the next one takes the y = 190 slot. Play is shown only if
    /// the new plane is unlocked, and then select is updated to it; a locked plane shows the big
    /// unlock button and leaves select at its previous value.
    /// </summary>
    public void scrollRight()
    {
        // The else-if chain matters: set is rewritten inside each branch, so separate ifs would
        // run several steps in one call.
        if (PlayerPrefs.GetFloat("set") == 0)
        {
            redp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            bluep.GetComponent<RectTransform>().localPosition = new Vector3(0f,190f,0f);
            // unlock follows the carousel so UnlockButtonBigFunction opens the upgrade panel for
            // the plane now on show.
            unlock = 2;
      
        PlayerPrefs.SetFloat("set", 1f);
        playBtn.SetActive(false);
        unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkBlue") == 1)
            {
                PlayerPrefs.SetFloat("select", 5);
                playBtn.SetActive(true);
                unlockButtonBig.SetActive(false);
            }
           
        }
        else if (PlayerPrefs.GetFloat("set") == 1)
        {
            
            bluep.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            enemyp.GetComponent<RectTransform>().localPosition = new Vector3(0f,190f,0f);
            unlock = 3;

            PlayerPrefs.SetFloat("set", 2f);
        playBtn.SetActive(false);
        unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkEnemy") == 1)
            {
                PlayerPrefs.SetFloat("select", 3);
                playBtn.SetActive(true);
                unlockButtonBig.SetActive(false);
            }
            }
        else if (PlayerPrefs.GetFloat("set") == 2)
        {

            enemyp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            greenp.GetComponent<RectTransform>().localPosition = new Vector3(0f,190f,0f);
            unlock = 4;
            PlayerPrefs.SetFloat("set", 3f);
            playBtn.SetActive(false);
            unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkGreen") == 1)
            {
                unlockButtonBig.SetActive(false);
                PlayerPrefs.SetFloat("select", 2);
                playBtn.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetFloat("set") == 3)
        {
            greenp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            blackp.GetComponent<RectTransform>().localPosition = new Vector3(0f,190f,0f);
            unlock = 5;
            PlayerPrefs.SetFloat("set", 4f);
            playBtn.SetActive(false);
            unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkBlack") == 1)
            {
                unlockButtonBig.SetActive(false);
                PlayerPrefs.SetFloat("select", 4);
                playBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Mirror of scrollRight, moving from set n to n-1; it does nothing at slot 0. Reaching slot 0
    /// selects red with no check, since red has no unlock flag.
    /// </summary>
    public void scrollLeft()
    {
        if (PlayerPrefs.GetFloat("set") == 1)
        {
            
            bluep.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            redp.GetComponent<RectTransform>().localPosition = new Vector3(0f,190f,0f);
            unlock = 1;
            PlayerPrefs.SetFloat("set", 0f);
            unlockButtonBig.SetActive(false);
            PlayerPrefs.SetFloat("select", 1);
            playBtn.SetActive(true);
        }
        else if (PlayerPrefs.GetFloat("set") == 2)
        {
            enemyp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            bluep.GetComponent<RectTransform>().localPosition = new Vector3(0f, 190f, 0f);
            unlock = 2;
            PlayerPrefs.SetFloat("set", 1f);
        playBtn.SetActive(false);
        unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkBlue") == 1)
            {
                unlockButtonBig.SetActive(false);
                PlayerPrefs.SetFloat("select", 5);
                playBtn.SetActive(true);
            }


            }
        else if (PlayerPrefs.GetFloat("set") == 3)
        {
            greenp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            enemyp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 190f, 0f);
            unlock = 3;
            PlayerPrefs.SetFloat("set", 2f);
        playBtn.SetActive(false);
        unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkEnemy") == 1)
            {
                unlockButtonBig.SetActive(false);
                PlayerPrefs.SetFloat("select", 3);
                playBtn.SetActive(true);
            }


        }
        else if (PlayerPrefs.GetFloat("set") == 4)
        {
            blackp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 1000f, 0f);
            greenp.GetComponent<RectTransform>().localPosition = new Vector3(0f, 190f, 0f);
            unlock = 4;
            PlayerPrefs.SetFloat("set", 3f);
            playBtn.SetActive(false);
            unlockButtonBig.SetActive(true);
            if (PlayerPrefs.GetFloat("checkGreen") == 1)
            {
                PlayerPrefs.SetFloat("select", 2);
                playBtn.SetActive(true);
                unlockButtonBig.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens an external social page in the browser.
    /// </summary>
    public void facebookCall()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio.game");
    }
    public void twitterCall()
    {
        Application.OpenURL("https://www.twitter.com/examplestudio_game");
    }
    /// <summary>
    /// Marks the game as rated before opening the store page, so SpawnRateUsPanel never shows the
    /// prompt again.
    /// </summary>
    public void RateUsCall()
    {
        PlayerPrefs.SetInt("rated", 1);
        rateUsPanel.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.game");
    }

    /// <summary>
    /// Shows the confirmation panel for a stars video and records ad = 4. okAd is shown and adBack
    /// hidden, so the panel's buttons offer to watch rather than close.
    /// </summary>
    public void ShowAdsPanelForStars()
    {
        adPanel.SetActive(true);
        adsPanelText.text = "You will get 50 stars after\n watching full video";
        adBack.SetActive(false);
        okAd.SetActive(true);
        ad = 4;
    }

    /// <summary>
    /// Arms a skip of objective 1 (ad = 1); the objective is marked done only when HandleShowResult
    /// gets a Finished result.
    /// </summary>
    public void ShowAdsPanelForMission1()
    {
        adPanel.SetActive(true);
        adsPanelText.text = "Mission will be skipped after\n watching full video";
        adBack.SetActive(false);
        okAd.SetActive(true);
        ad = 1;
        
    }
    public void ShowAdsPanelForMission2()
    {
        adPanel.SetActive(true);
        adsPanelText.text = "Mission will be skipped after\n watching full video";
        adBack.SetActive(false);
        okAd.SetActive(true);
        ad = 2;

    }
    public void ShowAdsPanelForMission3()
    {
        adPanel.SetActive(true);
        adsPanelText.text = "Mission will be skipped after\n watching full video";
        adBack.SetActive(false);
        okAd.SetActive(true);
        ad = 3;

    }
    /// <summary>
    /// If the rewardedVideo placement is not ready, the ad panel turns into a message with only the
    /// back button, and nothing is played. Otherwise the video is shown, and its result comes back
    /// to HandleShowResult together with the ad value set earlier.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            adPanel.SetActive(true);
            adsPanelText.text = "Video is not ready yet.\nPlease try after some time\nand make sure that you are\nconnected to internet";
            adBack.SetActive(true);
            okAd.SetActive(false);

            return;
        }
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only Finished grants anything; Skipped and Failed leave prefs and panels as they are. The ad
    /// field is not cleared, so a later video without a new ShowAdsPanel call repeats the last
    /// reward.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                if(ad==4)
                {
                    // Adds 50 to the stored float balance and refreshes the label, for example
                    // 1950 becomes 2000.
                    PlayerPrefs.SetFloat("scoreStar", 50 + PlayerPrefs.GetFloat("scoreStar"));
                    scoreStar.text = "" + PlayerPrefs.GetFloat("scoreStar");
                    adPanel.SetActive(true);
                    adsPanelText.text = "Congrats,\nyou got 50 stars";
                    adBack.SetActive(true);
                    okAd.SetActive(false);
                }
                if (ad == 1)
                {
                    PlayerPrefs.SetInt("Obj1", 1);
                    // missionsMenu is called right after the flag is set so check1 turns on and
                    // skip1 turns off before the mission may advance below.
                    missionsMenu();
                    adPanel.SetActive(true);
                    adsPanelText.text = "Congrats,\nMission 1 was skipped";
                    adBack.SetActive(true);
                    okAd.SetActive(false);
                }
                if (ad == 2)
                {
                    PlayerPrefs.SetInt("Obj2", 1);
                    missionsMenu();
                    adPanel.SetActive(true);
                    adsPanelText.text = "Congrats,\nMission 2 was skipped";
                    adBack.SetActive(true);
                    okAd.SetActive(false);
                }
                if (ad == 3)
                {
                    PlayerPrefs.SetInt("Obj3", 1);
                    missionsMenu();
                    adPanel.SetActive(true);
                    adsPanelText.text = "Congrats,\nMission 3 was skipped";
                    adBack.SetActive(true);
                    okAd.SetActive(false);
                }
                // Checked after every finished video, including star videos. For example, with
                // Obj1 and Obj2 already 1 and ad = 3, all three flags are now set, so they reset
                // and missionNumber 2 becomes 3.
                if (PlayerPrefs.GetInt("Obj1") == 1 && PlayerPrefs.GetInt("Obj2") == 1 && PlayerPrefs.GetInt("Obj3") == 1)
                {
                    PlayerPrefs.SetInt("Obj1", 0);
                    PlayerPrefs.SetInt("Obj2", 0);
                    PlayerPrefs.SetInt("Obj3", 0);
                    // The checks are hidden here because missionsMenu only ever shows them.
                    check1.SetActive(false);
                    check2.SetActive(false);
                    check3.SetActive(false);
                    // Steps missionNumber 0 to 9 forward by one and unlocks that mission's
                    // achievement; at 10 or above no case matches and the number stays as it is.
                    switch (PlayerPrefs.GetInt("missionNumber"))
                    {
                        case 0:
                            PlayerPrefs.SetInt("missionNumber", 1);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_1_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 1:
                            PlayerPrefs.SetInt("missionNumber", 2);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_2_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 2:
                            PlayerPrefs.SetInt("missionNumber", 3);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_3_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 3:
                            PlayerPrefs.SetInt("missionNumber", 4);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_4_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 4:
                            PlayerPrefs.SetInt("missionNumber", 5);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_5_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 5:
                            PlayerPrefs.SetInt("missionNumber", 6);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_6_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 6:
                            PlayerPrefs.SetInt("missionNumber", 7);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_7_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 7:
                            PlayerPrefs.SetInt("missionNumber", 8);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_8_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 8:
                            PlayerPrefs.SetInt("missionNumber", 9);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_9_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                        case 9:
                            PlayerPrefs.SetInt("missionNumber", 10);
                            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MISSION_10_ID", 100.0f, (bool success) =>
                            {
                                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                            });
                            break;
                    }
                    // Refreshes the panel with the new mission's texts after the flags were
                    // cleared. Skip buttons are shown again because missionsMenu never turns them
                    // back on.
                    missionsMenu();
                    skip1.SetActive(true);
                    skip2.SetActive(true);
                    skip3.SetActive(true);

                }

            break;

            case ShowResult.Skipped:
            break;
            case ShowResult.Failed:
            break;
        }
    }

    /// <summary>
    /// Closes both the ad panel and the error panel, so it also dismisses a purchase offer from
    /// spawnError.
    /// </summary>
    public void AdBack()
    {
        adPanel.SetActive(false);
        errorPanel.SetActive(false);
    }

    /// <summary>
    /// Silences everything through the global listener volume and stores audio = 1, which Start
    /// reads to restore the mute.
    /// </summary>
    public void muteAudio()
    {
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("audio",1);
        muteBtn.SetActive(true);
    }
    public void unmuteAudio()
    {
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("audio", 0);
        muteBtn.SetActive(false);
    }
    public void musicOn()
    {
        PlayerPrefs.SetInt("music", 0);
        // GameObject.Find looks only at active objects named "Main Camera", and that object needs
        // an AudioSource; otherwise this line throws before the pref and button are updated. The
        // pref is saved first.
        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = true;
        musicOffBtn.SetActive(false);
    }
    public void musicOff()
    {
        PlayerPrefs.SetInt("music", 1);

        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
        musicOffBtn.SetActive(true);
    }
    /// <summary>
    /// Opens the upgrade panel for the red plane, which is always shown as unlocked. It clears the
    /// upgrade markers and enables none of them.
    /// </summary>
    public void UpgradeButtonRed()
    {
        upgradePanelImage.GetComponent<Image>().sprite = redp.GetComponent<Image>().sprite;
        unlockButton.SetActive(false);
        upgradePanelText.text = "Unlocked";
        unlock = 1;
        DisableUp();
        upgradePanel.SetActive(true);
        

    }

    /// <summary>
    /// Each UpgradeButton method shows the plane's star price, or "Unlocked" if its flag is set,
    /// and sets unlock so the panel's unlockButton buys that plane.
    /// </summary>
    public void UpgradeButtonBlue()
    {
        upgradePanelImage.GetComponent<Image>().sprite = bluep.GetComponent<Image>().sprite;
        unlockButton.SetActive(true);
        upgradePanelText.text = "Unlock for 2000 stars";
        if (PlayerPrefs.GetFloat("checkBlue") == 1)
        {
            unlockButton.SetActive(false);
            upgradePanelText.text = "Unlocked";
        }
        unlock = 2;
        // DisableUp has to run before this plane's markers are turned on, or markers from the last
        // plane viewed would stay visible.
        DisableUp();
        upgradePanel.SetActive(true);
        up5.SetActive(true);
    }

    public void UpgradeButtonEnemy()
    {
        upgradePanelImage.GetComponent<Image>().sprite = enemyp.GetComponent<Image>().sprite;
        unlockButton.SetActive(true);
        upgradePanelText.text = "Unlock for 5000 stars";
        if (PlayerPrefs.GetFloat("checkEnemy") == 1)
        {
            unlockButton.SetActive(false);
            upgradePanelText.text = "Unlocked";
        }
        unlock = 3;
        DisableUp();
        upgradePanel.SetActive(true);
        // Markers grow with plane tier: blue shows up5; enemy up5, up7, up8 and up10; green adds
        // up9; black adds up11 and up12.
        up5.SetActive(true);
        up7.SetActive(true);
        up8.SetActive(true);
        up10.SetActive(true);

    }

    public void UpgradeButtonGreen()
    {
        upgradePanelImage.GetComponent<Image>().sprite = greenp.GetComponent<Image>().sprite;
        unlockButton.SetActive(true);
        upgradePanelText.text = "Unlock for 10000 stars";
        if (PlayerPrefs.GetFloat("checkGreen") == 1)
        {
            unlockButton.SetActive(false);
            upgradePanelText.text = "Unlocked";
        }
        unlock = 4;
        DisableUp();
        upgradePanel.SetActive(true);
        up5.SetActive(true);
        up7.SetActive(true);
        up8.SetActive(true);
        up9.SetActive(true);
        up10.SetActive(true);

    }
    public void UpgradeButtonBlack()
    {
        upgradePanelImage.GetComponent<Image>().sprite = blackp.GetComponent<Image>().sprite;
        unlockButton.SetActive(true);
        upgradePanelText.text = "Unlock for 20000 stars";
        if (PlayerPrefs.GetFloat("checkBlack") == 1)
        {
            unlockButton.SetActive(false);
            upgradePanelText.text = "Unlocked";
        }
        unlock = 5;
        DisableUp();
        upgradePanel.SetActive(true);
        up5.SetActive(true);
        up7.SetActive(true);
        up8.SetActive(true);
        up9.SetActive(true);
        up10.SetActive(true);
        up11.SetActive(true);
        up12.SetActive(true
            );
    }
    void DisableUp()
    {
        up5.SetActive(false);
        up7.SetActive(false);
        up8.SetActive(false);
        up9.SetActive(false);
        up10.SetActive(false);
        up11.SetActive(false);
        up12.SetActive(false);
    }

    /// <summary>
    /// Buys the plane that unlock points to with stars. 1 (red) or any other value does nothing.
    /// </summary>
    public void UnlockButton()
    {
       switch(unlock)
        {
            case 2:
                PlaneBlue();
                break;
            case 3:
                PlaneEnemy();
                break;
            case 4:
                PlaneGreen();
                break;
            case 5:
                PlaneBlack();
                break;
        }
    }
    /// <summary>
    /// Opens the upgrade panel for the plane on the carousel rather than buying it directly; the
    /// panel's own unlockButton then calls UnlockButton.
    /// </summary>
    public void UnlockButtonBigFunction()
    {
        switch(unlock)
        {
            case 2:
                UpgradeButtonBlue();
                break;
            case 3:
                UpgradeButtonEnemy();
                break;
            case 4:
                UpgradeButtonGreen();
                break;
            case 5:
                UpgradeButtonBlack();
                break;

        }
    }
    void Quotes()
    {
        // The int overload excludes the upper bound, so i ranges from 0 to 24 and each index sets
        // one quote. Indices 15 and 16, and 18 and 19, set the same text, so those two quotes come
        // up twice as often as the others.
        int i = Random.Range(0, 25);
        if(i==0)
        {
            quotes.text = "\"In war there is no prize for the runner-up.\"";
        }
        if (i == 1)
        {
            quotes.text = "\"Cost of a single F22 Raptor: $135 million\"";
        }
        if (i == 2)
        {
            quotes.text = "\"Death is nothing, but to live defeated and inglorious is to die daily.\"";
        }
        if (i == 3)
        {
            quotes.text = "\"He who fears being conquered is sure of defeat.\"";
        }
        if (i == 4)
        {
            quotes.text = "\"You must not fight too often with one enemy, or you will teach him all your art of war.\"";
        }
        if (i == 5)
        {
            quotes.text = "\"History will be kind to me for I intend to write it.\"\n";
        }
        if (i == 6)
        {
            quotes.text = "\"Our greatest glory is not in never failing, but in rising up every time we fail.\"";
        }
        if (i == 7)
        {
            quotes.text = "\"A hero is no braver than an ordinary man, but he is brave five minutes longer.\"";
        }
        if (i == 8)
        {
            quotes.text = "\"Better to fight for something than live for nothing.\"";
        }
        if (i == 9)
        {
            quotes.text = "\"Courage is fear holding on a minute longer.\"";
        }
        if (i == 10)
        {
            quotes.text = "\"Never interrupt your enemy when he is making a mistake.\"";
        }
        if (i == 11)
        {
            quotes.text = "\"All warfare is based on deception.\"";
        }
        if (i == 12)
        {
            quotes.text = "\"He conquers who endures.\"";
        }
        if (i == 13)
        {
            quotes.text = "\"Incoming fire has the right of way.\"";
        }
        if (i == 14)
        {
            quotes.text = "\"Cost of a single B2 Bomber: $2.2 Billion\"";
        }
        if (i == 15)
        {
            quotes.text = "\"Aim towards the Enemy.\"\n— Instruction printed on US Rocket Launcher";
        }
        if (i == 16)
        {
            quotes.text = "\"Aim towards the Enemy.\"\n— Instruction printed on US Rocket Launcher";
        }
        if (i == 17)
        {
            quotes.text = "\"Cost of a single Javelin Missile: $80,000\"";
        }
        if (i == 18)
        {
            quotes.text = "\"If the enemy is in range, so are you.\"";
        }
        if (i == 19)
        {
            quotes.text = "\"If the enemy is in range, so are you.\"";
        }
        if (i == 20)
        {
            quotes.text = "\"A leader leads by example, not by force.\"";
        }
        if (i == 21)
        {
            quotes.text = "\"Cost of a single Tomahawk cruise Missile: $900,000\"";
        }
        if (i == 22)
        {
            quotes.text = "\"If at first you don't succeed, call an air strike.\"";
        }
        if (i == 23)
        {
            quotes.text = "\"An eye for an eye makes the whole world blind.\"";
        }
        if (i == 24)
        {
            quotes.text = "\"A man who would not risk his life for something does not deserve to live.\"";
        }

    }

    /// <summary>
    /// Grants a plane after a paid purchase, using the same ids as spawnError (1 blue, 2 enemy, 3
    /// green, 4 black). It stores an iap key and the same check flag and select value as the star
    /// path, and reports the same achievement. Any other id changes nothing, apart from the shop
    /// refresh below.
    /// </summary>
    public void IapUnlock(int id)
    {
        if (id == 1)
        {
            
            PlayerPrefs.SetInt("iapBlue",1);
            errorPanel.SetActive(false);
            PlayerPrefs.SetFloat("checkBlue", 1);
            unlockButton.SetActive(false);
            unlockButtonBig.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 5);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_BLUE_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else if (id == 2)
        {
            PlayerPrefs.SetInt("iapRed", 1);
            errorPanel.SetActive(false);
            PlayerPrefs.SetFloat("checkEnemy", 1);
            unlockButton.SetActive(false);
            unlockButtonBig.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 3);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_ENEMY_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else if (id == 3)
        {
            PlayerPrefs.SetInt("iapGreen", 1);
            errorPanel.SetActive(false);
            PlayerPrefs.SetFloat("checkGreen", 1);
            unlockButton.SetActive(false);
            unlockButtonBig.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 2);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_GREEN_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        else if (id == 4)
        {
            PlayerPrefs.SetInt("iapBlack", 1);
            errorPanel.SetActive(false);
            PlayerPrefs.SetFloat("checkBlack", 1);
            unlockButtonBig.SetActive(false);
            unlockButton.SetActive(false);
            playBtn.SetActive(true);
            PlayerPrefs.SetFloat("select", 4);
             PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_UNLOCK_BLACK_ID", 100.0f, (bool success) =>
            {
                Debug.Log("(Lollygagger) Welcome Unlock: " + success);
            });
        }
        // While the shop is open, IAP() relabels its entries, and a left step then a right step
        // re-runs the carousel branch for the current slot so the play and unlock buttons match
        // the new flag. For example, slot 2 goes to 1 and back to 2. At slot 0, scrollLeft does
        // nothing, so scrollRight leaves the carousel on blue at slot 1.
        if (iapPanel.activeInHierarchy == true)
        {
            IAP();
            scrollLeft();
            scrollRight();
        }
    }
   
}
