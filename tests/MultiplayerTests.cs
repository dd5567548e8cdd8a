/*
 * Drives the networked match in scene 2: a lobby joins players and starts a timed match. Tests
 * steer the local plane with touches and button clicks and act for the remote player through
 * direct command calls. They check sprites, positions, health bar scales, scores, spawned weapons
 * and off-screen pointers. Match is the shared setup, and the small helpers read live objects by
 * name. The local plane is Player0, its shots are BulletPlayer0, and the remote plane answers to
 * Player1 only after its CmdGetNetIdentity call.
 */
using System.Linq;
using System.Reflection;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene 2, the multiplayer match, driven through the host's verbs; `call` stands in for the
/// remote client's commands.
/// </summary>
public class MultiplayerTests : SceneTest
{
    /// <summary>
    /// Ann (plane 3) on this machine and Bob (plane 6) remote start a 5 minute match; 3 s later
    /// Ann's plane has taken the screen and Bob's client has sent its identity.
    /// </summary>
    static void Match(params string[] then)
    {
        // The 3.1 s wait passes the 3 s hand-over. The identity call is what makes "Player1" name
        // the remote plane in later steps.
        Load(2);
        Do("call LobbyManager Join Ann 3", "call LobbyManager Join Bob 6", "call LobbyManager StartMatch 5", "wait 3.1", "call Player CmdGetNetIdentity");
        Do(then);
    }

    static Vector3 Pos(string name) { return Get(name).transform.position; }
    static string SpriteOf(string name) { return Get<SpriteRenderer>(name).sprite.name; }
    static float Scale(string name) { return Get(name).transform.localScale.x; }
    /// <summary>
    /// Only active objects whose names match exactly are counted, so clones must be named with
    /// their "(Clone)" suffix.
    /// </summary>
    static int Count(string name) { return Engine.Live().Count(g => g.name == name && g.activeInHierarchy); }
    /// <summary>
    /// Returns the fire buttons now shown, in this fixed order. Respawn tests rely on bulletButton
    /// coming first.
    /// </summary>
    static string[] Weapons() { return new[] { "bulletButton", "mineButton", "missileButton", "rocketButton", "sheildButton" }.Where(Shown).ToArray(); }

    static void Near(Vector2 expected, Vector3 actual, float within = 0.05f)
    {
        // Only x and y are compared, because the cast to Vector2 drops z. The distance must be
        // strictly below within.
        Assert.True((expected - (Vector2)actual).magnitude < within, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void LobbyCopiesEachPlayersChoicesIntoTheGamePlayers()
    {
        Load(2);
        // On first run the placeholder shows a default name. NameChange then NameChanged saves
        // PlayerName and replaces the input text with showText.
        Assert.Equal("NOOBIE", TextOf("namePlaceholder"));
        Do("call NameController NameChange Ann", "call NameController NameChanged Ann");
        Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
        Assert.True(Get<Text>("showText").enabled && !Get<Text>("nameText").enabled);
        Assert.Equal("Ann", TextOf("showText"));
        // Starting the match hides the lobby and copies each lobby entry's name, plane number,
        // match length and colour into that player's PlayerNetworkManager. The two colours differ.
        Do("call LobbyManager Join Ann 3", "call LobbyManager Join Bob 6", "call LobbyManager StartMatch 5");
        Assert.False(Shown("LobbyPanel"));
        PlayerNetworkManager ann = Get<PlayerNetworkManager>("Player0"), bob = Get<PlayerNetworkManager>("Player");
        Assert.Equal(("Ann", 3, 5), (ann.pname, ann.pNumber, ann.mLength));
        Assert.Equal(("Bob", 6, 5), (bob.pname, bob.pNumber, bob.mLength));
        Assert.Equal(Get<LobbyPlayer>("LobbyPlayer0").playerColor, ann.playerColor);
        Assert.Equal(Get<LobbyPlayer>("LobbyPlayer1").playerColor, bob.playerColor);
        Assert.NotEqual(ann.playerColor, bob.playerColor);
    }

    [Fact]
    public void NameDefaultsOnlyTheFirstTime()
    {
        // Once FirstNameSet is 1, the placeholder shows the saved name instead of the default.
        PlayerPrefs.SetInt("FirstNameSet", 1);
        PlayerPrefs.SetString("PlayerName", "Zed");
        Load(2);
        Assert.Equal("Zed", TextOf("namePlaceholder"));
    }

    [Fact]
    public void LocalPlayerIsSetUpAndTakesTheScreenAfterThreeSeconds()
    {
        Load(2);
        Do("call LobbyManager Join Ann 3", "call LobbyManager Join Bob 6", "call LobbyManager StartMatch 5");
        GameObject ann = Get("Player0"), bob = Get("Player");
        // Plane number 3 gives "plane3" and 6 gives "redPlane". Control, power-up indicator and
        // boundary scripts run only on the local plane, which has its plane indicator, both first
        // children and z -5 off-default. The remote keeps its second child active.
        Assert.Equal("plane3", SpriteOf("Player0"));
        Assert.Equal("redPlane", SpriteOf("Player"));
        Assert.True(ann.GetComponent<PlayerController_Network>().enabled && ann.GetComponent<PowerupIndicatorNetwork>().enabled);
        Assert.True(ann.GetComponent<BoundaryController>().enabled && !ann.GetComponent<PlaneIndicatorNetwork>().enabled);
        Assert.False(bob.GetComponent<PlayerController_Network>().enabled || bob.GetComponent<BoundaryController>().enabled);
        Assert.False(ann.transform.GetChild(0).gameObject.activeSelf || ann.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(bob.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(-5, ann.transform.position.z);
        // At 2.9 s the loading image is still up, and a bullet clicked then spawns nothing. After
        // the hand-over, the camera sits on Player0 and clicks fire.
        Do("wait 2.9");
        Assert.True(Shown("LoadingImage"));
        Do("click bulletButton", "wait 0.1");
        Assert.False(Shown("LoadingImage") || Shown("BulletPlayer0"));
        Assert.Equal("Player0", Get<LocalPlayerReference>("LocalPlayerReference").localPlayerName);
        Near(Pos("Player0"), Pos("Main Camera"));
        Do("click bulletButton");
        Assert.True(Shown("BulletPlayer0"));
        // The remote client's identity call renames the same object, so Get("Player1") returns it.
        Do("call Player CmdGetNetIdentity");
        Assert.Same(bob, Get("Player1"));
    }

    [Fact]
    public void PlanesSteerFlyAndCarryTheViewWithThem()
    {
        // Holding the stick at its default spot (1536, 700) turns the plane to 90°. After 10 s its
        // y has reached 45 and stays there, while the camera follows at z -15.
        Match("touch 1536 700 began", "wait 0.5");
        Assert.Equal(90, Get("Player0").transform.eulerAngles.z, 1);
        Assert.True(Shown("Inner_Circle") && !Shown("Inner_Static"));
        Do("touch 1536 700 ended");
        Assert.True(Shown("Inner_Static") && !Shown("Inner_Circle"));
        Do("wait 10");
        Near(new Vector2(Pos("Player0").x, 45), Pos("Player0"));
        Near(Pos("Player0"), Pos("Main Camera"), 0.1f);
        Assert.Equal(-15, Pos("Main Camera").z);
        Assert.Equal(new Vector3(0, 60, 0), Pos("background 5"));
        Assert.Equal(new Vector3(0, 20, 0), Pos("background 8"));
        // syncPos is private and is read by reflection. It holds the position being sent for the
        // local plane, which must match where the plane is.
        object sent = typeof(PlayerSyncPos).GetField("syncPos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<PlayerSyncPos>("Player0"));
        Near(Pos("Player0"), (Vector3)sent, 0.1f);
        // A remote position update moves Player1 gradually. After 0.1 s it is only partway, and
        // after a further 1 s it sits at (16, 3) with z 0.
        Do("call Player1 CmdProvidePostionToServer 16,3", "wait 0.1");
        Vector3 halfway = Pos("Player1");
        Assert.True(halfway.x > 5 && halfway.x < 16);
        Do("wait 1");
        Near(new Vector2(16, 3), Pos("Player1"));
        Assert.Equal(0, Pos("Player1").z);
    }

    [Theory]
    [InlineData(0, 192, 480, 1536)]
    [InlineData(1, 1728, 1440, 384)]
    public void ControlsSitOnTheSavedSide(int side, float bullet, float others, float stick)
    {
        // A touch on the mirrored side (1920 - stick, y 0) leaves the heading at 0°. A touch at
        // the stick's x with y 700 turns the plane to 90°. For side 0 that is 384 then 1536; for
        // side 1 it is 1536 then 384.
        PlayerPrefs.SetInt("controlsPos", side);
        Match("touch " + (1920 - stick) + " 0 began", "wait 0.5");
        Assert.Equal(0, Get("Player0").transform.eulerAngles.z, 1);
        Do("touch " + stick + " 700 began", "wait 0.5");
        Assert.Equal(90, Get("Player0").transform.eulerAngles.z, 1);
        // Per side, bullet and shield share one x, mine, missile and rocket another, and the
        // stick's outer ring sits at 308.57 high.
        Assert.Equal(new[] { bullet, bullet }, new[] { "bulletButton", "sheildButton" }.Select(b => Pos(b).x));
        Assert.Equal(new[] { others, others, others }, new[] { "mineButton", "missileButton", "rocketButton" }.Select(b => Pos(b).x));
        Near(new Vector2(stick, 308.57f), Pos("Controller_Outer"));
    }

    [Fact]
    public void FireButtonsSpawnTheLocalPlayersWeapons()
    {
        // Three bullets alternate between y -0.4 and 0.4. Bullets and rockets fly towards +x, and
        // the shield is parented to the plane with its own tag while the plane keeps "Player".
        Match("click bulletButton", "click bulletButton", "click bulletButton", "click mineButton", "click rocketButton", "click sheildButton", "click missileButton");
        GameObject[] fired = Engine.Live().Where(g => g.name == "BulletPlayer0").ToArray();
        Assert.Equal(new[] { "bullet", "bullet", "bullet", "mine", "rocket", "sheild", "missile4" }, fired.Select(g => g.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(-0.4f, fired[0].transform.position.y, 2);
        Assert.Equal(0.4f, fired[1].transform.position.y, 2);
        Assert.Equal(-0.4f, fired[2].transform.position.y, 2);
        Assert.True(fired[0].GetComponent<Rigidbody>().velocity.x > 0 && fired[4].GetComponent<Rigidbody>().velocity.x > 0);
        Assert.Same(Get("Player0").transform, fired[5].transform.parent);
        Assert.Equal("sheild", fired[5].tag);
        Assert.Equal("Player", Get("Player0").tag);
        Assert.Contains("sound: rocket (volume 1)", Output);
        // The missile trail exists by 0.3 s. After 10 s no bullet or rocket is left, and an
        // explosion lies beyond x 100.
        Do("wait 0.3");
        Assert.Equal(1, Count("missileTrail4(Clone)"));
        Do("wait 10");
        Assert.DoesNotContain(Engine.Live(), g => g.GetComponent<BulletControllerNetwork>() != null || g.GetComponent<RocketControllerNetwork>() != null);
        Assert.Contains(Engine.Live(), g => g.name == "BigExplosion(Clone)" && g.transform.position.x > 100);
    }

    [Fact]
    public void MineSpinsAndDestroysOnlyAMissileThatTouchesIt()
    {
        // The mine rotates once laid. A remote bullet passes without harm. A remote missile
        // removes both itself and the mine, leaving two explosions.
        Match("click mineButton", "wait 0.5");
        Assert.NotEqual(0, Get("BulletPlayer0").transform.eulerAngles.z);
        Do("call Player1 CmdFireBullet", "wait 1");
        Assert.True(Shown("BulletPlayer0"));
        Do("call Player1 CmdFireMissile", "wait 2");
        Assert.False(Shown("BulletPlayer0") || GameObject.FindGameObjectsWithTag("Missile").Any());
        Assert.Equal(2, Count("BigExplosion(Clone)"));
    }

    [Fact]
    public void MissileHomesOnTheNearestPlaneButItsOwner()
    {
        // The remote plane moves to (30, -10) and fires. Within 2 s the missile is within 3 units
        // of Player0, not its owner.
        Match("wait 6", "call Player1 CmdProvidePostionToServer 30,-10", "wait 1", "call Player1 CmdFireMissile", "wait 2");
        Near(Pos("Player0"), Pos("BulletPlayer1"), 3);
    }

    [Theory]
    [InlineData(1, "orangePlane", "missile6")]
    [InlineData(2, "plane2", "missile2")]
    [InlineData(3, "plane3", "missile4")]
    [InlineData(4, "plane4", "missile5")]
    [InlineData(5, "bluePlane", "missile4")]
    [InlineData(6, "redPlane", "missile1")]
    [InlineData(7, "greenPlane", "missile3")]
    [InlineData(8, "blackPlane", "missile5")]
    public void PlaneNumberPicksPlaneMissileAndTrail(int number, string plane, string missile)
    {
        // The missile sprite follows the plane number, and Substring(7) takes the part after
        // "missile", so "missile6" looks for missileTrail6(Clone).
        Load(2);
        Do("call LobbyManager Join Ann " + number, "call LobbyManager StartMatch 5", "wait 3.1", "click missileButton", "wait 0.3");
        Assert.Equal(plane, SpriteOf("Player0"));
        Assert.Equal(missile, SpriteOf("BulletPlayer0"));
        Assert.True(Count("missileTrail" + missile.Substring(7) + "(Clone)") > 0);
    }

    [Fact]
    public void DeathScoresTheKillerHidesThePlaneAndRespawnsIt()
    {
        // The local bar is 3 wide at full health. 30 damage leaves 3 × 0.7 = 2.1, and a further 70
        // leaves 0. Each hit hides the weapon that dealt it.
        Match("call Player1 CmdFireBullet", "call Player0 CmdDeductHealth 30 BulletPlayer1");
        Assert.Equal(2.1f, Scale("BigHealthBarInner"), 3);
        Assert.False(Shown("BulletPlayer1"));
        Do("call Player1 CmdFireBullet", "call Player0 CmdDeductHealth 70 BulletPlayer1");
        Assert.Equal(0, Scale("BigHealthBarInner"));
        // At death, the sprite, collider and shooting are disabled, an explosion appears at the
        // plane, and the killer scores 1. All weapon buttons hide, and the camera shakes for 1 s
        // before following again.
        Assert.False(Get<SpriteRenderer>("Player0").enabled || Get<BoxCollider>("Player0").enabled || Get<PlayerShoot>("Player0").enabled);
        Near(Pos("Player0"), Pos("BigExplosion(Clone)"), 0.2f);
        Assert.Equal(1, Get<ScoreControllerNetwork>("Player1").score);
        Assert.Empty(Weapons());
        Assert.True(Get<ShakeCameraNetwork>("Main Camera").enabled && !Get<MainCameraScriptNetwork>("Main Camera").enabled);
        Do("wait 1");
        Assert.True(!Get<ShakeCameraNetwork>("Main Camera").enabled && Get<MainCameraScriptNetwork>("Main Camera").enabled);
        // About 3 s after death, the plane returns near a spawn point with a full bar of 3. The
        // camera is back on it, and only two buttons show, bullet first.
        Do("wait 2.1");
        Assert.True(Get<SpriteRenderer>("Player0").enabled && Get<BoxCollider>("Player0").enabled && Get<PlayerShoot>("Player0").enabled);
        Assert.Equal(3, Scale("BigHealthBarInner"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("SpawnPoint"), p => (p.transform.position - Pos("Player0")).magnitude < 6);
        Near(Pos("Player0"), Pos("Main Camera"));
        Assert.Equal(2, Weapons().Length);
        Assert.Equal("bulletButton", Weapons()[0]);
    }

    [Theory]
    [InlineData("CmdDeductHealth 100 BulletPlayer0", 0)]
    [InlineData("CmdPlayersCollided", 0)]
    [InlineData("CmdPlayerCollidedWithSheild BulletPlayer1", 1)]
    public void OnlyAnotherPlayersWeaponScores(string death, int score)
    {
        // Rows: death by Player0's own bullet or by a plane collision scores nobody. A shield hit
        // from Player1 scores 1 for Player1. Player0 never scores for its own death.
        Match("call Player0 CmdFireBullet", "call Player0 " + death);
        Assert.False(Get<SpriteRenderer>("Player0").enabled);
        Assert.Equal(0, Get<ScoreControllerNetwork>("Player0").score);
        Assert.Equal(score, Get<ScoreControllerNetwork>("Player1").score);
    }

    [Fact]
    public void NegativeDamageIsIgnoredAndKeepsTheWeapon()
    {
        // Negative damage leaves the bar at 3 and the hitting bullet in place.
        Match("call Player1 CmdFireBullet", "call Player0 CmdDeductHealth -10 BulletPlayer1");
        Assert.Equal(3, Scale("BigHealthBarInner"));
        Assert.True(Shown("BulletPlayer1"));
    }

    [Fact]
    public void RemotePlayerStaysDownUntilItsClientResetsHealth()
    {
        // The remote bar is 2 wide at full health, so 40 damage leaves 2 × 0.6 = 1.2.
        Match("call Player0 CmdFireBullet", "call Player1 CmdDeductHealth 40 BulletPlayer0");
        Assert.Equal(1.2f, Scale("healthBarInner"), 3);
        // After being killed, the remote plane and its bar stay hidden past 4 s until
        // CmdResetHealth restores both, with the bar back at 2. The local plane keeps all five
        // buttons and a full bar.
        Do("call Player0 CmdFireBullet", "call Player1 CmdDeductHealth 60 BulletPlayer0", "wait 4");
        Assert.False(Get<SpriteRenderer>("Player1").enabled || Get<SpriteRenderer>("healthBarInner").enabled);
        Assert.Equal(1, Get<ScoreControllerNetwork>("Player0").score);
        Assert.Equal(5, Weapons().Length);
        Assert.Equal(3, Scale("BigHealthBarInner"));
        Do("call Player1 CmdResetHealth");
        Assert.True(Get<SpriteRenderer>("Player1").enabled && Get<SpriteRenderer>("healthBarInner").enabled);
        Assert.Equal(2, Scale("healthBarInner"));
    }

    [Fact]
    public void ArrowsPointOffScreenAtOtherPlanesMissilesAndTheNearestPowerUp()
    {
        // Right after setup there are no plane or power pointers, and Player0's own missile has
        // its indicator off. After 1 s there is one missile pointer, for the remote missile, at x
        // 46.
        Match("call Player1 CmdProvidePostionToServer -10,0", "call Player0 CmdFireMissile", "call Player1 CmdFireMissile");
        Assert.Equal(0, Count("planePointer(Clone)") + Count("powerPointer(Clone)"));
        Assert.False(Get<MissileIndicatorNetwork>("BulletPlayer0").enabled);
        Do("wait 1");
        Assert.Equal(1, Count("missilePointer(Clone)"));
        Assert.Equal(46, Pos("missilePointer(Clone)").x, 1);
        // The remote plane lies left, so its pointer turns 180° at x 46. The power pointer sits in
        // the top-left corner, at (46, 1054) and 135°.
        Assert.Equal(180, Get("planePointer(Clone)").transform.eulerAngles.z, 1);
        Assert.Equal(46, Pos("planePointer(Clone)").x, 1);
        Assert.Equal(135, Get("powerPointer(Clone)").transform.eulerAngles.z, 1);
        Near(new Vector2(46, 1054), Pos("powerPointer(Clone)"));
        // Disabling the collider of the first found power-up turns the power pointer to 225°. A
        // power-up with its collider off is no longer targeted.
        GameObject.FindGameObjectsWithTag("powerUp")[0].GetComponent<BoxCollider>().enabled = false;
        Do("wait 0.1");
        Assert.Equal(225, Get("powerPointer(Clone)").transform.eulerAngles.z, 1);
    }

    [Theory]
    [InlineData(0, 3, 0, 0, 0)]
    [InlineData(20, 2, 1874, 756, 0)]
    [InlineData(-3, -10, 636, 26, 270)]
    [InlineData(-20, -10, 46, 26, 225)]
    [InlineData(20, 10, 1874, 1054, 45)]
    public void PlaneArrowHidesOnScreenAndPinsToTheEdgeOrCorner(float dx, float dy, float x, float y, float angle)
    {
        // The remote plane is placed at x 45 + dx, y dy. (0, 3) is on screen and hides the
        // pointer. The other rows pin it to the right edge at 0°, the bottom at 270°, the
        // bottom-left corner at 225° and the top-right corner at 45°.
        Match("wait 6", "call Player1 CmdProvidePostionToServer " + (45 + dx) + "," + dy, "wait 1");
        Assert.Equal(x != 0, Shown("planePointer(Clone)"));
        if (x == 0) return;
        Near(new Vector2(x, y), Pos("planePointer(Clone)"), 10);
        Assert.Equal(angle, Get("planePointer(Clone)").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void PowerUpsAppearAtEachPowerSpawnPointWhenTheServerStarts()
    {
        Load(2);
        // Power-ups appear only once the match starts: one per PowerSpawnPoint, at its position
        // and in the same order.
        Assert.Equal(0, Count("powerUp(Clone)"));
        Do("call LobbyManager Join Ann 3", "call LobbyManager StartMatch 5");
        GameObject[] powers = GameObject.FindGameObjectsWithTag("powerUp");
        Assert.Equal(GameObject.FindGameObjectsWithTag("PowerSpawnPoint").Select(p => p.transform.position), powers.Select(p => p.transform.position));
    }

    [Fact]
    public void LeavingPlayerIsAnnouncedForThreeSeconds()
    {
        // A disconnect hides Player1 and removes its pointer. It also shows a leave message, which
        // stays up through 2.9 s and is gone by 3.0 s.
        Match("wait 1");
        Assert.True(Shown("planePointer(Clone)"));
        Do("call LobbyManager Disconnect 1");
        Assert.False(Shown("Player1"));
        Assert.Equal("Bob left the game!", TextOf("playerLeftText"));
        Do("wait 2.9");
        Assert.False(Shown("planePointer(Clone)"));
        Assert.True(Shown("playerLeftText"));
        Do("wait 0.1");
        Assert.False(Shown("playerLeftText"));
    }
}
