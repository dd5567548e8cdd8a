/*
 * Plays scene 1, the single-player mission, through the base class's host verbs and checks what
 * the scene does in response. Each test saves a mission number and plane choice to PlayerPrefs,
 * loads the scene, then drives it with waits, touches, clicks, keys and direct method calls. It
 * reads results from the player controller, named scene objects, PlayerPrefs and the captured
 * console output. Hit puts an object on the plane and waits one step so the collision runs, and
 * Clones counts instantiated copies. Each test starts from a reset engine with Random seeded to 1,
 * so spawn choices and timings repeat.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 1, a single-player mission, driven through the host's verbs.</summary>
public class SinglePlayerTests : SceneTest
{
    /// <summary>
    /// Looks the controller up by name on every use, so it follows a restarted scene; once the
    /// Player object is destroyed, as after game over, using it throws.
    /// </summary>
    static playerController P { get { return Get<playerController>("Player"); } }
    /// <summary>
    /// The inner bar's x scale is the health value; a full bar reads 3, so a 1.5 reading means half
    /// is gone.
    /// </summary>
    static float Health { get { return P.healthBarInner.transform.localScale.x; } }
    /// <summary>
    /// Only instantiated copies carry Unity's "(Clone)" suffix, so scene originals such as
    /// enemyRocket or star1 are never counted.
    /// </summary>
    static GameObject[] Clones(string name) { return Engine.Live().Where(g => g.name == name + "(Clone)").ToArray(); }

    /// <summary>Moves a scene object onto the plane, as the enemy that aims it would.</summary>
    static void Hit(GameObject thing)
    {
        // Inactive objects such as enemyPlane1 or a fresh copy must be activated, or they cannot
        // collide.
        thing.SetActive(true);
        thing.transform.position = Get("Player").transform.position;
        // One default fixed step of 0.02 s lets the trigger run before the caller asserts.
        Do("wait 0.02");
    }

    /// <summary>
    /// The keys must be saved before Load, because the scene reads them at start; missionNumber
    /// counts from 0, so Start(3) shows "Mission 4".
    /// </summary>
    static void Start(int mission, float select = 1)
    {
        PlayerPrefs.SetInt("missionNumber", mission);
        PlayerPrefs.SetFloat("select", select);
        Load(1);
    }

    [Fact]
    public void MissionStartsFromTheSavedChoices()
    {
        // A goal already done is shown ticked, and controlsPos 1 moves the stick to the left (x
        // 384) and the bullet button to the right.
        PlayerPrefs.SetInt("Obj2", 1);
        PlayerPrefs.SetInt("controlsPos", 1);
        Start(3, 4);
        Assert.Equal("BlackPlane", Get<SpriteRenderer>("Player").sprite.name);
        Assert.Equal(6.7f, Get<Rigidbody>("Player").velocity.x, 3);
        Assert.Equal("Mission 4", P.missionSetText.text);
        Assert.Equal("Collect 5 powerups.", P.pausePanelText2.text);
        Assert.True(P.check2.activeSelf && !P.skip2.activeSelf && !P.check1.activeSelf && P.skip1.activeSelf);
        Assert.True(Shown("mineButton") && !Shown("missileGuidedButton"));
        Assert.Equal(384, Get("Controller_Outer").transform.position.x);
        Assert.Equal(1728, Get("bulletButton").transform.position.x);
        Assert.Equal(1440, P.mineButton.transform.position.x);
        Assert.Equal("Destroy 2 planes with enemy missiles.", TextOf("obj1"));
        Assert.True(Get<Image>("obj2Done").enabled && !Get<Image>("obj1Done").enabled);
        // The first enemy plane appears at 5 s: absent at 4.9 s, present 0.1 s later.
        Do("wait 4.9");
        Assert.False(Shown("enemyPlane1"));
        Do("wait 0.1");
        Assert.True(Shown("enemyPlane1"));
        Do("wait 2");
        Assert.False(Shown("obj1"));
    }

    /// <summary>
    /// select is a float because Start saves it with SetFloat.
    /// </summary>
    [Theory]
    [InlineData(1, "RedPlane", 6)]
    [InlineData(2, "GreenPlane", 6.5)]
    [InlineData(3, "EnemyPlane", 6.5)]
    [InlineData(5, "BluePlane", 6)]
    public void EachPlaneHasItsSpriteAndSpeed(float select, string sprite, float speed)
    {
        Start(0, select);
        Assert.Equal(sprite, Get<SpriteRenderer>("Player").sprite.name);
        Assert.Equal(speed, Get<Rigidbody>("Player").velocity.magnitude, 3);
    }

    [Fact]
    public void LastMissionShowsNoGoalsAndTheGuidedMissile()
    {
        Start(10);
        Assert.False(Shown("obj1"));
        Assert.Equal("Congrats!", P.missionSetText.text);
        Assert.True(Shown("missileGuidedButton") && !Shown("mineButton") && !Shown("fireButton"));
    }

    [Fact]
    public void TouchSteersAndTheCameraFollows()
    {
        Start(0);
        // A touch on the stick's half of the screen swaps the static knob for the moving one.
        Do("touch 1536 700 began");
        Assert.True(Shown("Inner_Circle") && !Shown("Inner_Static"));
        Do("wait 0.5");
        // After half a second of holding straight up, the nose points at 90 degrees and plane 1's
        // full speed of 6 lies along y.
        Assert.Equal(90, Get("Player").transform.eulerAngles.z, 1);
        Assert.Equal(6, Get<Rigidbody>("Player").velocity.y, 2);
        Do("touch 1536 700 ended");
        Assert.True(Shown("Inner_Static") && !Shown("Inner_Circle"));
        // The camera follows 5 units back on z.
        Assert.Equal(Get("Player").transform.position + new Vector3(0, 0, -5), Get("Main Camera").transform.position);
    }

    /// <summary>
    /// With controlsPos 0 a touch at x 300 does not steer; with 1 it does, while x 1536 then does
    /// not. A nose past 10 degrees counts as steered.
    /// </summary>
    [Theory]
    [InlineData(0, 300, false)]
    [InlineData(1, 300, true)]
    [InlineData(1, 1536, false)]
    public void OnlyTheStickHalfSteers(int controlsPos, float x, bool steers)
    {
        PlayerPrefs.SetInt("controlsPos", controlsPos);
        Start(0);
        Do("touch " + x + " 900 began", "wait 0.5");
        Assert.Equal(steers, Get("Player").transform.eulerAngles.z > 10);
    }

    [Fact]
    public void HoldingTheBulletButtonFiresAndMinesDropBehind()
    {
        Start(3);
        // Fires for half a second, releases, then waits another half second to prove firing
        // stopped.
        Do("call bulletButton SetCanFireTrue", "wait 0.5", "call bulletButton SetCanFireFalse", "wait 0.5");
        // The counter starts at 100, and each shot leaves one live bullet, so 100 minus the
        // counter equals the clone count.
        Assert.InRange(P.fireCounter, 93, 96);
        Assert.Equal(100 - P.fireCounter, Clones("bullet").Length);
        Assert.Equal("Bullets\nx" + P.fireCounter, TextOf("bulletButtonText"));
        float x = Get("Player").transform.position.x;
        // Mines start at 3, so two clicks leave "x1"; the first mine sits 1.5 units behind the
        // plane.
        Do("click mineButton", "click mineButton");
        Assert.Equal("Mine\nx1", TextOf("mineButtonText"));
        Assert.Equal(x - 1.5f, Clones("mine")[0].transform.position.x, 2);
        // The third mine empties the stock and hides the button.
        Do("click mineButton");
        Assert.False(Shown("mineButton"));
        Assert.Equal(3, Clones("mine").Length);
    }

    [Theory]
    [InlineData(1, new[] { 0.4f, -0.4f })]
    [InlineData(4, new[] { 0.4f, -0.4f, 0f, 0.4f, -0.4f, 0f })]
    public void BulletsAlternateOrComeInThrees(float select, float[] heights)
    {
        // Two GunFire calls: plane 1 alternates +0.4 and -0.4, and plane 4 adds a bullet at 0 each
        // time. Heights are rounded to 2 places so float noise cannot fail the comparison.
        Start(0, select);
        Do("call Player GunFire", "call Player GunFire");
        Assert.Equal(heights, Clones("bullet").Select(b => (float)System.Math.Round(b.transform.position.y, 2)));
    }

    [Fact]
    public void TheLastBulletHidesTheButtonAndAPowerUpRefillsIt()
    {
        Start(0);
        // A count of 1 means a single shot empties the stock and hides the button.
        P.fireCounter = 1;
        Do("call bulletButton SetCanFireTrue", "call Player GunFire");
        Assert.False(Shown("bulletButton"));
        Assert.Single(Clones("bullet"));
        // A power-up refills to 100 and shows the button again; its text is matched literally,
        // including the space.
        Hit(Get("powerUp1"));
        Assert.True(Shown("bulletButton"));
        Assert.Equal(100, P.fireCounter);
        Assert.Equal("Bullets\n x100", TextOf("bulletButtonText"));
        // The hold from before the refill does not resume: the counter stays at 100 until the
        // button is pressed again.
        Do("wait 0.5");
        Assert.Equal(100, P.fireCounter);
        Do("call bulletButton SetCanFireTrue");
        Assert.Equal(99, P.fireCounter);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(3, 2)]
    [InlineData(4, 3)]
    public void RocketsPerPlaneThreeVolleys(float select, int perVolley)
    {
        // Three clicks give three volleys; the extra FireMissile call after the stock is empty
        // must add no rockets. Rockets per volley are 1, 2 and 3 for planes 1, 3 and 4.
        Start(4, select);
        Do("click fireButton", "click fireButton");
        Assert.Equal("Rockets\nx1", TextOf("fireButtonText"));
        Do("click fireButton", "call Player FireMissile");
        Assert.False(Shown("fireButton"));
        Assert.Equal(3 * perVolley, Clones("rocket").Length);
    }

    [Fact]
    public void GuidedMissileHomesOnTheEnemy()
    {
        // The enemy is placed above the plane on the same z of -5, so the missile must turn to
        // reach it.
        Start(0, 2);
        P.enemyPlane1.SetActive(true);
        P.enemyPlane1.transform.position = new Vector3(0, 6, -5);
        Do("click missileGuidedButton");
        Assert.False(Shown("missileGuidedButton"));
        GameObject missile = Clones("missileGuided")[0];
        Assert.Equal("missile2", missile.GetComponent<SpriteRenderer>().sprite.name);
        Do("wait 0.5");
        Assert.True(missile.transform.eulerAngles.z > 20);
        Assert.NotEmpty(Clones("missileTrail2"));
        Do("wait 3");
        // A destroyed Unity object compares equal to null, so the missile is gone within 3.5 s.
        Assert.True(missile == null);
    }

    [Fact]
    public void StarsScoreAndComeBackNearThePlane()
    {
        // The plane takes star1 in its first second, scoring 5.
        Start(0);
        Do("wait 1");
        Assert.Equal("5", P.scoreTextStar.text);
        Assert.Null(Get("star1"));
        Vector3 p = Get("Player").transform.position, s = Clones("star")[0].transform.position;
        // A respawned star stays within 22 units in x and 20 in y of the plane.
        Assert.True(System.Math.Abs(s.x - p.x) <= 22 && System.Math.Abs(s.y - p.y) <= 20);
        // A star 20 units ahead is off screen, so a pointer shows at the right edge with no
        // rotation.
        Get("star2").transform.position = p + new Vector3(20, 1, 0);
        Do("wait 0.02");
        Assert.Contains(Clones("pointer"), g => g.activeSelf && g.transform.position == new Vector3(1874, 648, 0) && g.transform.eulerAngles.z == 0);
        // A star 31 units away is dropped and replaced by a clone, so two star clones remain.
        Get("star3").transform.position = p + new Vector3(0, 31, 0);
        Do("wait 0.02");
        Assert.Null(Get("star3"));
        Assert.Equal(2, Clones("star").Length);
        Do("call Player AddScoreStar", "call Player AddScoreStar");
        Assert.Equal(1, PlayerPrefs.GetInt("Obj1"));
        Assert.True(P.check1.activeSelf && Shown("objectiveText"));
    }

    [Fact]
    public void PowerUpsCountAndGiveAWeapon()
    {
        // Starting at 2 makes this pickup the third, which completes Obj2 in mission 2.
        Start(1);
        P.powerUpCounter = 2;
        GameObject powerUp = Get("powerUp1");
        Hit(powerUp);
        Assert.Equal(1, PlayerPrefs.GetInt("Obj2"));
        // A collected power-up is hidden by turning off its collider and sprite; it is not
        // destroyed.
        Assert.False(powerUp.GetComponent<BoxCollider>().enabled || powerUp.GetComponent<SpriteRenderer>().enabled);
        // A second touch while hidden does not count again.
        Hit(powerUp);
        Assert.Equal(3, P.powerUpCounter);
        // It comes back about 20 s after pickup: still off at about 19.9 s and on by about 20.1 s.
        Do("wait 19.9");
        Assert.False(powerUp.GetComponent<BoxCollider>().enabled);
        Do("wait 0.2");
        Assert.True(powerUp.GetComponent<BoxCollider>().enabled && powerUp.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("sound: starCollect (volume 1)", Output);
        // Bullets stay available, and exactly one of the guided missile or the mine/rocket buttons
        // shows, since != binds tighter than &&.
        Assert.True(Shown("mineButton") || Shown("fireButton") || GameObject.FindGameObjectWithTag("sheild") != null);
        Assert.True(Shown("bulletButton") && Shown("missileGuidedButton") != (Shown("mineButton") || Shown("fireButton")));
    }

    [Theory]
    [InlineData(1, "enemyRocket", 1.5)]
    [InlineData(5, "enemyRocket", 2)]
    [InlineData(4, "enemyRocket", 2.25)]
    [InlineData(1, "enemyMine", 1.5)]
    [InlineData(3, "enemyMissile", 2)]
    [InlineData(1, "bullet", 2.8)]
    [InlineData(5, "bullet", 2.85)]
    [InlineData(2, "bullet", 2.9)]
    public void HitsTakeHealthByPlane(float select, string what, float health)
    {
        Start(0, select);
        // No bullet exists in the scene, so one is made from the prefab; the other hazards are
        // scene objects. For example, a bullet takes 0.1 from plane 2 (3 to 2.9), and an enemy
        // rocket takes 0.75 from plane 4 (3 to 2.25).
        Hit(what == "bullet" ? Object.Instantiate(P.bullet) : Get(what));
        Assert.Equal(health, Health, 3);
        // The fire buttons stay shown, which proves the hit did not kill.
        Assert.True(Shown("allFireButtons"));
    }

    [Fact]
    public void DeathThenRespawnOfferThenGameOver()
    {
        Start(0);
        Do("wait 3");
        // A collision with an enemy plane kills outright; the controls hide and the plane moves to
        // z 1.
        Hit(P.enemyPlane1);
        Assert.False(Shown("allFireButtons") || Shown("Controller_Outer") || Shown("pauseButton"));
        Assert.True(Get<ShakeCamera>("Main Camera").enabled && !Get<maincamerascript>("Main Camera").enabled);
        Assert.Single(Clones("BigExplosion"));
        Assert.Equal(1, Get("Player").transform.position.z);
        // The shake camera runs for half a second, then the follow camera takes over.
        Do("wait 0.5");
        Assert.True(!Get<ShakeCamera>("Main Camera").enabled && Get<maincamerascript>("Main Camera").enabled);
        // The respawn offer comes 2 s after death, with time stopped.
        Do("wait 1.5");
        Assert.True(Shown("respawnPanel"));
        Assert.Equal(0, Time.timeScale);
        // Refusing the respawn ends the game, saves the score of 8 as the high score and removes
        // the plane.
        Do("click respawnBack");
        Assert.True(Shown("gameOverPanel") && !Shown("respawnPanel") && Shown("muteBtn1"));
        Assert.Equal("HighScore 8", TextOf("highScore"));
        Assert.Equal("8", TextOf("yourScore"));
        Assert.Equal(8, PlayerPrefs.GetFloat("scoreStar"));
        Assert.Contains("ad video shown: Finished", Output);
        Assert.DoesNotContain("LEADERBOARD", Output);
        Assert.Null(Get("Player"));
    }

    [Fact]
    public void RespawnRestoresThePlaneOnceAndAnOldHoldStops()
    {
        Start(0);
        Do("call bulletButton SetCanFireTrue");
        // A rocket and a mine take 1.5 each on plane 1, so 3 - 1.5 - 1.5 = 0 kills the plane.
        Hit(Get("enemyRocket"));
        Hit(Object.Instantiate(Get("enemyMine")));
        Do("wait 2");
        float x = Get("Player").transform.position.x;
        // Respawning restores full health and time, returns the plane to z -5 and puts it 15 to 20
        // units further along x.
        Do("click respawnBtn");
        Assert.True(Shown("allFireButtons") && Shown("Controller_Outer") && Shown("pauseButton") && !Shown("respawnPanel"));
        Assert.Equal(3, Health);
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(Get("Player").transform.position.x, x + 15, x + 20);
        Assert.Equal(-5, Get("Player").transform.position.z);
        // The fire hold from before the death must not keep firing.
        int bullets = P.fireCounter;
        Do("wait 0.5");
        Assert.Equal(bullets, P.fireCounter);
        // Respawn is offered once; a second death goes straight to game over.
        Hit(P.enemyPlane1);
        Do("wait 2.1");
        Assert.True(Shown("gameOverPanel") && !Shown("respawnPanel"));
    }

    [Fact]
    public void NoAdMeansGameOverAndABulletAtZeroHealthKills()
    {
        Start(0);
        // With no ad ready, no respawn is offered and no ad is played.
        Advertisement.ready = false;
        // An empty bar means even a bullet kills.
        P.healthBarInner.transform.localScale = new Vector3(0, 1, 1);
        Hit(Object.Instantiate(P.bullet));
        Do("wait 2.1");
        Assert.True(Shown("gameOverPanel") && !Shown("respawnPanel"));
        Assert.DoesNotContain("ad video shown", Output);
    }

    [Fact]
    public void PauseContinueSoundAndSceneButtons()
    {
        Start(0);
        Do("click pauseButton");
        Assert.True(Shown("pausePanel") && Shown("muteBtn") && !Shown("allFireButtons"));
        Assert.Equal(0, Time.timeScale);
        Do("click muteBtn");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("unmuteBtn") && !Shown("muteBtn"));
        // Escape toggles the pause, so this first press resumes.
        Do("key escape");
        Assert.True(!Shown("pausePanel") && Shown("allFireButtons"));
        Assert.Equal(1, Time.timeScale);
        Do("key escape", "click unmuteBtn", "click continueBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Shown("pausePanel"));
        // Restart reloads scene 1 and must reset time to 1 after the pause stopped it.
        Do("click pauseButton", "click restartBtn", "wait 0.02");
        Assert.Equal(1, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Do("click pauseButton", "click homeBtn");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void EscapeDoesNotPauseOnTheRespawnPanelOrAfterGameOver()
    {
        Start(0);
        // The panel is kept now, because P cannot be looked up once the plane is gone.
        GameObject pause = P.pausePanel;
        Hit(P.enemyPlane1);
        Do("wait 2.1", "key escape");
        Assert.False(pause.activeSelf);
        Do("click respawnBack", "key escape");
        Assert.False(pause.activeSelf);
    }

    [Fact]
    public void CompletingTheThirdGoalMovesToTheNextMission()
    {
        Start(0);
        // Three plane kills complete mission 1's second goal at 10 points each, giving 30; three
        // stars complete the first goal.
        Do("call Player AddScorePlane", "call Player AddScorePlane", "call Player AddScorePlane");
        Assert.Equal(1, PlayerPrefs.GetInt("Obj2"));
        Assert.Equal("30", P.scoreTextPlane.text);
        Do("call Player AddScoreStar", "call Player AddScoreStar", "call Player AddScoreStar");
        Assert.Equal(1, PlayerPrefs.GetInt("Obj1"));
        // The third goal is timed at 31 s, so after 30.5 s the mission moves to 1 and all goal
        // keys reset to 0.
        Do("wait 30.5");
        Assert.Equal(1, PlayerPrefs.GetInt("missionNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("Obj1") + PlayerPrefs.GetInt("Obj2") + PlayerPrefs.GetInt("Obj3"));
        Assert.Contains("achievement ACHIEVEMENT_MISSION_1_ID 100% reported: false", Output);
        Assert.True(Shown("objectiveText") && Shown("missionText"));
        Assert.Equal("Destroy 2 planes using bullets.", P.pausePanelText1.text);
        Assert.True(!P.check1.activeSelf && P.skip1.activeSelf);
        // The mission banner hides after 3 s, leaving the new first goal shown.
        Do("wait 3");
        Assert.False(Shown("missionText"));
        Assert.Equal("Destroy 2 planes using bullets.", TextOf("obj1"));
    }

    /// <summary>
    /// seconds is when the goal completes. Two seconds earlier it must be unset, and a spoiler shot
    /// or hit in that gap keeps it unset.
    /// </summary>
    [Theory]
    [InlineData(0, 31, "Obj3", null)]
    [InlineData(2, 41, "Obj3", "GunFire")]
    [InlineData(4, 61, "Obj2", null)]
    [InlineData(5, 31, "Obj3", null)]
    [InlineData(6, 81, "Obj1", null)]
    [InlineData(8, 101, "Obj1", null)]
    [InlineData(9, 51, "Obj1", "hit")]
    [InlineData(9, 121, "Obj3", null)]
    public void TimedGoals(int mission, float seconds, string goal, string spoiler)
    {
        Start(mission);
        // The enemy missiles are turned off so they cannot damage the plane during long waits.
        Get("enemyMissile").SetActive(false);
        Get("enemyMissile2").SetActive(false);
        Do("wait " + (seconds - 2));
        Assert.Equal(0, PlayerPrefs.GetInt(goal));
        if (spoiler == "hit") Hit(Object.Instantiate(P.bullet));
        else if (spoiler != null) Do("call Player " + spoiler);
        Do("wait 2");
        Assert.Equal(spoiler == null ? 1 : 0, PlayerPrefs.GetInt(goal));
        // Past 51 s a second enemy plane is active.
        if (seconds > 51) Assert.True(P.enemyPlane2.activeSelf);
    }

    [Theory]
    [InlineData(1, "EnemyDeathCounter1", 2, "Obj1")]
    [InlineData(2, "EnemyDeathCounter1", 1, "Obj1")]
    [InlineData(2, "EnemyDeathCounter2", 2, "Obj2")]
    [InlineData(3, "EnemyDeathCounter1", 2, "Obj1")]
    [InlineData(3, "EnemyDeathCounter2", 1, "Obj3")]
    [InlineData(4, "EnemyDeathCounter1", 2, "Obj1")]
    [InlineData(4, "EnemyDeathCounter2", 4, "Obj3")]
    [InlineData(5, "EnemyDeathCounter1", 3, "Obj1")]
    [InlineData(6, "EnemyDeathCounter1", 2, "Obj3")]
    [InlineData(7, "EnemyDeathCounter1", 3, "Obj2")]
    [InlineData(7, "EnemyDeathCounter2", 6, "Obj3")]
    [InlineData(8, "EnemyDeathCounter2", 3, "Obj3")]
    [InlineData(9, "EnemyDeathCounter1", 8, "Obj2")]
    [InlineData(1, "MissileCollide", 2, "Obj3")]
    [InlineData(5, "MissileCollide", 4, "Obj2")]
    [InlineData(8, "MissileCollide", 16, "Obj2")]
    public void KillsAndCollisionsReachTheirGoal(int mission, string counter, int count, string goal)
    {
        Start(mission);
        // count - 1 calls leave the goal unset, and the next call sets it.
        for (int i = 1; i < count; i++) Do("call Player " + counter);
        Assert.Equal(0, PlayerPrefs.GetInt(goal));
        Do("call Player " + counter);
        Assert.Equal(1, PlayerPrefs.GetInt(goal));
        Assert.True(Shown("objectiveText"));
    }

    [Fact]
    public void SurvivingTwoMissilesIsMissionEightsFirstGoal()
    {
        // Plane 4 takes 0.75 per missile, so two hits take 3 down to 1.5; surviving the second one
        // completes the goal.
        Start(7, 4);
        Hit(Get("enemyMissile"));
        Assert.Equal(0, PlayerPrefs.GetInt("Obj1"));
        Hit(Get("enemyMissile2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Obj1"));
        Assert.Equal(1.5f, Health, 3);
    }

    [Fact]
    public void EnemyMissileFliesStraightThenHomesAndCollides()
    {
        // The missile starts tagged "temp", flies straight for its first 0.4 s and has turned by
        // 0.9 s. By 2.1 s its tag is "missile1".
        Start(1);
        GameObject missile = Get("enemyMissile");
        Assert.Equal("temp", missile.tag);
        Do("wait 0.4");
        Assert.Equal(0, missile.transform.eulerAngles.z);
        Do("wait 0.5");
        Assert.True(missile.transform.eulerAngles.z > 180);
        Do("wait 1.2");
        Assert.Equal("missile1", missile.tag);
        // A copy at the same spot collides with it, completing Obj3 and leaving a 0.3-scale small
        // explosion that is gone within 2 s.
        Object.Instantiate(missile);
        Do("wait 0.02");
        Assert.Equal(1, PlayerPrefs.GetInt("Obj3"));
        Assert.False(missile.activeSelf);
        GameObject small = Clones("SmallExplosion")[0];
        Assert.True(small.activeSelf && small.transform.localScale.x == 0.3f);
        Do("wait 2");
        Assert.False(small);
    }

    [Fact]
    public void EnemyMissileOnAMineCountsInMissionSix()
    {
        Start(5);
        // In mission 6 a missile striking a mine counts as an enemy kill and removes the mine.
        Get("enemyMissile").transform.position = Get("enemyMine").transform.position;
        Do("wait 0.02");
        Assert.Equal(1, P.enemyDeathCounter1);
        Assert.Null(Get("enemyMine"));
    }

    [Fact]
    public void RocketSoundsInViewAndItsPointerBlinksAtTheEdge()
    {
        // At 0.1 s the rocket's pointer is at the right edge with its image off; by 0.2 s it is
        // on.
        Start(0);
        Do("wait 0.1");
        GameObject pointer = Clones("pointer").Single(g => g.activeSelf);
        Assert.Equal(1828.57f, pointer.transform.position.x, 1);
        Assert.False(pointer.GetComponent<Image>().enabled);
        Do("wait 0.1");
        Assert.True(pointer.GetComponent<Image>().enabled);
        Assert.DoesNotContain("rocketSound", Output);
        // Once the rocket is in view its sound plays, its pointer hides, and it moves at -5 in x.
        Do("wait 1.2");
        Assert.Contains("sound: rocketSound (volume 1)", Output);
        Assert.False(pointer.activeSelf);
        Assert.Equal(new Vector3(-5, 0, 0), Get<Rigidbody>("enemyRocket").velocity);
        // After it passes, the pointer returns at the left edge.
        Do("wait 5");
        Assert.True(pointer.activeSelf);
        Assert.Equal(91.43f, pointer.transform.position.x, 1);
    }

    [Fact]
    public void MinesSpinAndOnlyBulletsAndStarsPassThrough()
    {
        // In 0.1 s a mine turns 58.3 degrees.
        Start(0);
        GameObject mine = Get("enemyMine");
        Do("wait 0.1");
        Assert.Equal(58.3f, mine.transform.eulerAngles.z, 1);
        // The copies get rigidbodies so their triggers fire. A bullet and a star pass through, but
        // a power-up destroys the mine.
        Object.Instantiate(P.bullet, mine.transform.position, Quaternion.identity).GetComponent<Rigidbody>().isKinematic = true;
        Object.Instantiate(Get("star3"), mine.transform.position, Quaternion.identity).AddComponent<Rigidbody>();
        Do("wait 0.02");
        Assert.True(mine);
        Object.Instantiate(Get("powerUp1"), mine.transform.position, Quaternion.identity).AddComponent<Rigidbody>();
        Do("wait 0.02");
        Assert.False(mine);
    }

    [Fact]
    public void MissileTrailsFadeThenGo()
    {
        // A trail is at 0.8 to 0.95 alpha after 1 s, still there at 7.5 s and gone by 8.5 s.
        Start(0);
        SpriteRenderer trail = Object.Instantiate(P.missileGuided.GetComponent<missilePlayerGuided>().missileTrail1).GetComponent<SpriteRenderer>();
        Do("wait 1");
        Assert.InRange(trail.color.a, 0.8f, 0.95f);
        Do("wait 6.5");
        Assert.True(trail);
        Do("wait 1");
        Assert.False(trail);
    }

    [Fact]
    public void HealthComesBackEveryThreeSeconds()
    {
        // Health regrows by 0.15 every 3 s: 2 becomes 2.15, then 2.3.
        Start(0);
        Get("enemyMissile").SetActive(false);
        P.healthBarInner.transform.localScale = new Vector3(2, 1, 1);
        Do("wait 3");
        Assert.Equal(2.15f, Health, 3);
        Do("wait 3");
        Assert.Equal(2.3f, Health, 3);
    }
}
