/*
 * Drives the main menu scene through the shared SceneTest helpers: each test writes PlayerPrefs,
 * loads scene 0, then feeds verb strings to Do ("click name", "key escape", "wait seconds",
 * "remote key value", "call Type Method args"). It then checks saved preferences, object
 * visibility, positions and texts. Effects outside the scene, such as opened pages, purchases,
 * ads, achievements and quitting, are checked as lines in Output. Preconditions are written before
 * Load so that the menu's start-up reads them.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 0, the main menu, driven through the host's verbs.</summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// In the carousel tests 190 is the local y of the plane in view, and 1000 that of a plane
    /// moved out of view.
    /// </summary>
    static float Y(string name) { return Get(name).transform.localPosition.y; }

    [Fact]
    public void StartRestoresTheSavedMenu()
    {
        // With the flag set and a stored count of 1, Load raises the count to 2, the target reads
        // 2 and the rate panel opens.
        PlayerPrefs.SetInt("rateUsFlag", 1);
        PlayerPrefs.SetInt("numberOfGames", 1);
        PlayerPrefs.SetInt("audio", 1);
        PlayerPrefs.SetInt("music", 1);
        // "set" is the carousel index. The order is red 0, blue 1, enemy 2, green 3, black 4, so
        // index 2 puts enemyp in view. Enemy is not owned, so unlockButtonBig replaces playBtn.
        PlayerPrefs.SetFloat("set", 2);
        PlayerPrefs.SetFloat("Highscore", 120);
        PlayerPrefs.SetFloat("scoreStar", 300);
        // Starting from timeScale 0 shows that loading the menu sets it back to 1.
        Time.timeScale = 0;
        Load(0);
        Assert.Equal(2, PlayerPrefs.GetInt("numberOfGames"));
        Assert.Equal(2, PlayerPrefs.GetInt("targetNumberOfGames"));
        Assert.True(Shown("rateUsPanel"));
        Assert.Equal(1, Time.timeScale);
        // Stored "audio" 1 means muted, so the volume is 0 and the mute button shows. Stored
        // "music" 1 turns off the camera's AudioSource.
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("muteBtn") && Shown("musicOffBtn"));
        Assert.False(Get<AudioSource>("Main Camera").enabled);
        Assert.Equal(190, Y("enemyp"));
        Assert.Equal(1000, Y("redp"));
        Assert.True(Shown("unlockButtonBig") && !Shown("playBtn"));
        Assert.Equal("120", TextOf("highScore"));
        Assert.Equal("300", TextOf("scoreStar"));
    }

    [Fact]
    public void FirstLaunchShowsRedWithMusicAndNoRatePrompt()
    {
        // With no stored count, Load writes 1 and the rate panel stays hidden even though the flag
        // is set. "select" defaults to 1, the red plane's value.
        PlayerPrefs.SetInt("rateUsFlag", 1);
        Load(0);
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfGames"));
        Assert.False(Shown("rateUsPanel"));
        Assert.Equal(190, Y("redp"));
        Assert.Equal(1, PlayerPrefs.GetFloat("select"));
        Assert.True(Get<AudioSource>("Main Camera").enabled);
        Assert.False(Shown("muteBtn") || Shown("musicOffBtn"));
    }

    [Theory]
    [InlineData(0, 0, 5, false)]
    [InlineData(1, 1, 5, false)]
    [InlineData(1, 0, 3, false)]
    [InlineData(1, 0, 4, true)]
    public void RatePromptNeedsFlagNotRatedAndCount(int flag, int rated, int gamesBefore, bool shown)
    {
        // Rows: a flag of 0 never shows the panel, and neither does rated 1. A stored count of 3
        // becomes 4, short of the target 5. A stored count of 4 becomes 5, which equals the
        // target, and only then does the panel show.
        PlayerPrefs.SetInt("rateUsFlag", flag);
        PlayerPrefs.SetInt("rated", rated);
        PlayerPrefs.SetInt("numberOfGames", gamesBefore);
        PlayerPrefs.SetInt("targetNumberOfGames", 5);
        Load(0);
        Assert.Equal(shown, Shown("rateUsPanel"));
    }

    [Fact]
    public void RemoteFlagThenRateUs()
    {
        // "remote" stores a remote setting; RateFlag 1 becomes rateUsFlag 1 for the next Load.
        Load(0);
        Do("remote RateFlag 1");
        Assert.Equal(1, PlayerPrefs.GetInt("rateUsFlag"));
        Load(0);
        // Rating stores rated 1, closes the panel and opens the store page. The reload afterwards
        // shows that rated 1 keeps the prompt away.
        Do("click rateUsBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.False(Shown("rateUsPanel"));
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.examplestudio.game", Output);
        Load(0);
        Assert.False(Shown("rateUsPanel"));
    }

    [Theory]
    [InlineData(4, 4, 20)]
    [InlineData(11, 0, 30)]
    public void CancelRateUsMovesTheTarget(int games, int gamesAfter, int target)
    {
        // The stored count is games - 1 because Load adds one. Declining at count 4 keeps the
        // count and moves the target to 20. Declining at count 11 resets the count to 0 and moves
        // the target to 30.
        PlayerPrefs.SetInt("rateUsFlag", 1);
        PlayerPrefs.SetInt("numberOfGames", games - 1);
        Load(0);
        Do("click rateLaterBtn");
        Assert.False(Shown("rateUsPanel"));
        Assert.Equal(gamesAfter, PlayerPrefs.GetInt("numberOfGames"));
        Assert.Equal(target, PlayerPrefs.GetInt("targetNumberOfGames"));
    }

    [Fact]
    public void CarouselScrollsAndSelectsOwnedPlanes()
    {
        // Blue is owned, so stepping right selects 5 and shows playBtn. Stepping on to the unowned
        // enemy plane keeps select at 5 and swaps in unlockButtonBig. Two steps left return to
        // red, select 1.
        PlayerPrefs.SetFloat("checkBlue", 1);
        Load(0);
        Do("click rightBtn");
        Assert.Equal(190, Y("bluep"));
        Assert.Equal(1000, Y("redp"));
        Assert.Equal(5, PlayerPrefs.GetFloat("select"));
        Assert.True(Shown("playBtn") && !Shown("unlockButtonBig"));
        Do("click rightBtn");
        Assert.Equal(190, Y("enemyp"));
        Assert.Equal(5, PlayerPrefs.GetFloat("select"));
        Assert.True(!Shown("playBtn") && Shown("unlockButtonBig"));
        Do("click leftBtn", "click leftBtn");
        Assert.Equal(190, Y("redp"));
        Assert.Equal(1, PlayerPrefs.GetFloat("select"));
        Assert.True(Shown("playBtn"));
    }

    [Fact]
    public void CarouselStopsAtBothEnds()
    {
        // Left at index 0 leaves "set" at 0. Five steps right stop at 4, with black in view and
        // green moved away.
        Load(0);
        Do("click leftBtn");
        Assert.Equal(0, PlayerPrefs.GetFloat("set"));
        Do("click rightBtn", "click rightBtn", "click rightBtn", "click rightBtn", "click rightBtn");
        Assert.Equal(4, PlayerPrefs.GetFloat("set"));
        Assert.Equal(190, Y("blackp"));
        Assert.Equal(1000, Y("greenp"));
    }

    [Fact]
    public void UnlockWithStars()
    {
        // Blue costs 2000, so 2500 stars leave 500, and both the pref and the label update. The
        // purchase also owns and selects blue (5) and reports the blue achievement in Output.
        PlayerPrefs.SetFloat("scoreStar", 2500);
        Load(0);
        Do("click rightBtn", "click unlockButtonBig");
        Assert.Equal("Unlock for 2000 stars", TextOf("upgradePanelText"));
        Assert.Equal("bluep", Get<Image>("upgradePanelImage").sprite.name);
        Assert.True(Shown("up5") && !Shown("up7"));
        Do("click unlockButton");
        Assert.Equal(500, PlayerPrefs.GetFloat("scoreStar"));
        Assert.Equal("500", TextOf("scoreStar"));
        Assert.Equal(1, PlayerPrefs.GetFloat("checkBlue"));
        Assert.Equal(5, PlayerPrefs.GetFloat("select"));
        Assert.True(Shown("playBtn") && !Shown("unlockButtonBig") && !Shown("unlockButton"));
        Assert.Contains("achievement ACHIEVEMENT_UNLOCK_BLUE_ID 100% reported: false", Output);
    }

    [Theory]
    [InlineData("redp", "Unlocked", new string[0], "up5")]
    [InlineData("enemyp", "Unlock for 5000 stars", new[] { "up5", "up7", "up8", "up10" }, "up9")]
    [InlineData("greenp", "Unlock for 10000 stars", new[] { "up5", "up9", "up10" }, "up11")]
    [InlineData("blackp", "Unlocked", new[] { "up5", "up9", "up11", "up12" }, null)]
    public void UpgradePanelsShowPriceAndRows(string plane, string text, string[] rows, string hidden)
    {
        // Red is owned by default and black by the pref, so both read "Unlocked" and hide
        // unlockButton. Each case opens the blue panel and goes back first, then checks the rows
        // shown for the requested plane and one row that must be hidden.
        PlayerPrefs.SetFloat("checkBlack", 1);
        Load(0);
        Do("click bluep", "click upgradeBack", "click " + plane);
        Assert.Equal(text, TextOf("upgradePanelText"));
        Assert.Equal(text != "Unlocked", Shown("unlockButton"));
        foreach (string row in rows) Assert.True(Shown(row), row);
        if (hidden != null) Assert.False(Shown(hidden));
    }

    [Fact]
    public void ShortOfStarsOffersThePurchase()
    {
        // With 0 stars, both green (10000) and enemy (5000) are refused. The error panel shows
        // enemy's sprite and price.
        Load(0);
        Do("click greenp", "click unlockButton", "click upgradeBack", "click enemyp", "click unlockButton");
        Assert.True(Shown("errorPanel"));
        Assert.Equal("enemyp", Get<Image>("errorPlane").sprite.name);
        Assert.Equal("$1.99", TextOf("errorPrice"));
        // errorBuy buys the product for the last refused plane, which for enemyp is plane_red. No
        // plane_green line appears, and an unpaid purchase changes neither ownership nor stars.
        Do("click errorBuy");
        Assert.Contains("purchase plane_red: not paid", Output);
        Assert.DoesNotContain("plane_green", Output);
        Assert.Equal(0, PlayerPrefs.GetFloat("checkEnemy"));
        Assert.Equal(0, PlayerPrefs.GetFloat("scoreStar"));
    }

    [Fact]
    public void ShopListsPricesAndDeclinesUnpaidPurchases()
    {
        // Green is owned, so its shop label reads "Unlocked" and buyGreen is hidden. The other
        // labels show store prices.
        PlayerPrefs.SetFloat("checkGreen", 1);
        Load(0);
        Do("click shopBtn");
        Assert.True(Shown("iapPanel") && !Shown("mainPanel"));
        Assert.Equal("$0.99", TextOf("bluePlaneShopPrice"));
        Assert.Equal("$1.99", TextOf("redPlaneShopPrice"));
        Assert.Equal("Unlocked", TextOf("greenPlaneShopPrice"));
        Assert.False(Shown("buyGreen"));
        Assert.Equal("$3.99", TextOf("blackPlaneShopPrice"));
        // The blue buy logs as not paid and black's as declined. Calling IapUnlock directly
        // afterwards still leaves iapBlue at 0 and no plane unlocked.
        Do("click buyBlue", "click buyRed", "click buyBlack");
        Assert.Contains("purchase plane_blue: not paid", Output);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'plane_black', PurchaseFailureReason: PaymentDeclined", Output);
        Do("call Menu IapUnlock 1");
        Assert.Equal(0, PlayerPrefs.GetInt("iapBlue"));
        Assert.Equal(0, PlayerPrefs.GetFloat("checkBlue") + PlayerPrefs.GetFloat("checkEnemy") + PlayerPrefs.GetFloat("checkBlack"));
    }

    [Theory]
    [InlineData("plane_blue", "checkBlue", "iapBlue", 5, "bluePlaneShopPrice")]
    [InlineData("plane_red", "checkEnemy", "iapRed", 3, "redPlaneShopPrice")]
    [InlineData("plane_green", "checkGreen", "iapGreen", 2, "greenPlaneShopPrice")]
    [InlineData("plane_black", "checkBlack", "iapBlack", 4, "blackPlaneShopPrice")]
    public void ApprovedPurchaseUnlocksThePlane(string product, string check, string paid, int select, string label)
    {
        // Approve completes a store purchase for the product. It sets the plane's check flag and
        // iap flag, relabels its shop price "Unlocked" and selects the plane: blue 5, red
        // (checkEnemy) 3, green 2, black 4. No error panel opens.
        Load(0);
        Do("click shopBtn");
        UnityEngine.Purchasing.UnityPurchasing.Approve(product);
        Assert.Equal(1, PlayerPrefs.GetFloat(check));
        Assert.Equal(1, PlayerPrefs.GetInt(paid));
        Assert.Equal("Unlocked", TextOf(label));
        Assert.Equal(select, PlayerPrefs.GetFloat("select"));
        Assert.False(Shown("errorPanel"));
    }

    [Fact]
    public void MissionsPanelShowsTheCurrentMission()
    {
        // missionNumber 4 is shown as "Mission 5", so the stored value counts finished missions.
        // Obj2 1 marks objective 2 done: check2 shows and skip2 hides, while the unfinished
        // objective 1 offers skip1.
        PlayerPrefs.SetInt("missionNumber", 4);
        PlayerPrefs.SetInt("Obj2", 1);
        Load(0);
        Do("click missionsBtn");
        Assert.True(Shown("missionsPanel") && !Shown("mainPanel"));
        Assert.Equal("Mission 5", TextOf("missionSetText"));
        Assert.Equal("Destroy 2 planes with rockets.", TextOf("missionsPanelText1"));
        Assert.Equal("Survive for 60 seconds without firing.", TextOf("missionsPanelText2"));
        Assert.Equal("Destroy 4 planes with bullets.", TextOf("missionsPanelText3"));
        Assert.True(Shown("check2") && !Shown("skip2"));
        Assert.True(!Shown("check1") && Shown("skip1"));
    }

    [Fact]
    public void AllMissionsDoneSaysCongrats()
    {
        // A stored missionNumber of 10 counts as every mission done.
        PlayerPrefs.SetInt("missionNumber", 10);
        Load(0);
        Do("click missionsBtn");
        Assert.Equal("Congrats!", TextOf("missionSetText"));
        Assert.Equal("All Missions Complete", TextOf("missionsPanelText3"));
    }

    [Fact]
    public void RewardedAdGivesFiftyStars()
    {
        // okAd plays the rewarded video. A Finished result adds 50 to the 0 stars and rewrites the
        // panel text, and adBack then closes the panel.
        Load(0);
        Do("click starsAdBtn");
        Assert.Equal("You will get 50 stars after\n watching full video", TextOf("adsPanelText"));
        Assert.True(Shown("okAd") && !Shown("adBack"));
        Do("click okAd");
        Assert.Contains("ad rewardedVideo shown: Finished", Output);
        Assert.Equal(50, PlayerPrefs.GetFloat("scoreStar"));
        Assert.Equal("50", TextOf("scoreStar"));
        Assert.Equal("Congrats,\nyou got 50 stars", TextOf("adsPanelText"));
        Do("click adBack");
        Assert.False(Shown("adPanel"));
    }

    [Fact]
    public void AdNotReadyOrSkippedGivesNothing()
    {
        Load(0);
        // With the ad not ready, okAd gives way to adBack and a not-ready message. With a Skipped
        // result, no stars are added and okAd stays available.
        Advertisement.ready = false;
        Do("click starsAdBtn", "click okAd");
        Assert.StartsWith("Video is not ready yet.", TextOf("adsPanelText"));
        Assert.True(Shown("adBack") && !Shown("okAd"));
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Skipped;
        Do("click adBack", "click starsAdBtn", "click okAd");
        Assert.Equal(0, PlayerPrefs.GetFloat("scoreStar"));
        Assert.True(Shown("okAd"));
    }

    [Fact]
    public void SkippingTheLastObjectiveCompletesTheMission()
    {
        // Mission 2 has objective 1 done. Skipping objective 2 through the ad panel marks it
        // checked.
        PlayerPrefs.SetInt("missionNumber", 2);
        PlayerPrefs.SetInt("Obj1", 1);
        Load(0);
        Do("click missionsBtn", "click skip2", "click okAd");
        Assert.Equal("Congrats,\nMission 2 was skipped", TextOf("adsPanelText"));
        Assert.True(Shown("check2") && !Shown("skip2"));
        // Skipping objective 3 finishes all three objectives. missionNumber goes to 3, the mission
        // 3 achievement is reported, and every ObjN resets to 0. The header moves to "Mission 4"
        // and all skip buttons return.
        Do("click adBack", "click skip3", "click okAd");
        Assert.Equal(3, PlayerPrefs.GetInt("missionNumber"));
        Assert.Contains("achievement ACHIEVEMENT_MISSION_3_ID 100% reported: false", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("Obj1") + PlayerPrefs.GetInt("Obj2") + PlayerPrefs.GetInt("Obj3"));
        Assert.Equal("Mission 4", TextOf("missionSetText"));
        Assert.True(Shown("skip1") && Shown("skip2") && Shown("skip3") && !Shown("check1"));
    }

    [Fact]
    public void SoundAndMusicToggles()
    {
        Load(0);
        // soundBtn mutes and stores audio 1; muteBtn unmutes and hides itself. musicBtn and
        // musicOffBtn do the same for the camera's music source.
        Do("click soundBtn");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
        Do("click muteBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Shown("muteBtn"));
        Do("click musicBtn");
        Assert.False(Get<AudioSource>("Main Camera").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Do("click musicOffBtn");
        Assert.True(Get<AudioSource>("Main Camera").enabled);
        Assert.False(Shown("musicOffBtn"));
    }

    [Fact]
    public void ControlsPanelFlipsTheLayout()
    {
        Load(0);
        // The default layout (controlsPos 0) puts bulletButton at x 192 and the stick at 1536.
        // Flipping stores 1 and mirrors them: bullet at 1728, mine at 1440 with y 150, and the
        // stick at 384 with y 2160/7, about 308.57. A second flip stores 0 again.
        Do("click controlsBtn");
        Assert.True(Shown("controlsPanel") && !Shown("mainPanel"));
        Assert.Equal(192, Get("bulletButton").transform.position.x);
        Assert.Equal(1536, Get("control").transform.position.x);
        Do("click flipBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("controlsPos"));
        Assert.Equal(1728, Get("bulletButton").transform.position.x);
        Assert.Equal(1440, Get("mineButton").transform.position.x);
        Assert.Equal(150, Get("mineButton").transform.position.y);
        Assert.Equal(new Vector2(384, 2160 / 7f), (Vector2)Get("control").transform.position);
        Do("click flipBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("controlsPos"));
    }

    [Fact]
    public void PanelsOpenAndGoBack()
    {
        Load(0);
        // Credits and about replace mainPanel. How-to-play opens over it and leaves mainPanel
        // shown.
        Do("click creditsBtn");
        Assert.True(Shown("creditsPanel") && !Shown("mainPanel"));
        Do("click creditsBack", "click aboutBtn");
        Assert.True(Shown("aboutPanel"));
        Do("click aboutBack", "click howToPlayBtn");
        Assert.True(Shown("howToPlayPanel") && Shown("mainPanel"));
        Do("click howToPlayBack");
        Assert.False(Shown("howToPlayPanel") || Shown("aboutPanel") || Shown("creditsPanel"));
    }

    [Fact]
    public void EscapeOffersExitOnlyFromTheMainPanel()
    {
        Load(0);
        // Escape does nothing while the shop is open. From the main panel it opens the exit
        // prompt. exitNo closes the prompt, and exitYes sets Host.quit and logs the quit.
        Do("click shopBtn", "key escape");
        Assert.False(Shown("exitPanel"));
        Do("click shopBack", "key escape");
        Assert.True(Shown("exitPanel"));
        Do("click exitNo");
        Assert.False(Shown("exitPanel"));
        Do("key escape", "click exitYes");
        Assert.True(Host.quit);
        Assert.Contains("application quits", Output);
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        Load(0);
        // Each link button logs one open-URL line for its page.
        Do("click moreGamesBtn", "click facebookBtn", "click twitterBtn");
        Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.examplestudio.moregames", Output);
        Assert.Contains("open URL: https://www.facebook.com/examplestudio.game", Output);
        Assert.Contains("open URL: https://www.twitter.com/examplestudio_game", Output);
    }

    [Fact]
    public void PlayLoadsTheMissionsAfterTwoSeconds()
    {
        Load(0);
        Assert.StartsWith("\"", TextOf("quote"));
        // Play starts the panel animation and shows "Loading...". Scene 1 loads between 1.9 s and
        // 2.1 s after the click.
        Do("click playBtn");
        Assert.True(Get<Animator>("mainPanel").GetBool("anim1"));
        Assert.Equal("Loading...", TextOf("loadingText"));
        Do("wait 1.9");
        Assert.Equal(0, Engine.scene);
        Do("wait 0.2");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void MultiplayerLoadsSceneTwo()
    {
        Load(0);
        // The multiplayer button switches to scene 2 within the same Do, with no wait.
        Do("click multiplayerBtn");
        Assert.Equal(2, Engine.scene);
    }
}
