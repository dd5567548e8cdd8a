using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 1, a single-player mission. The plane flies at z -5 under the camera at z -10. The
    /// enemies that fire missiles are not among the scripts, so two enemy missiles, a rocket and a
    /// mine are already in play, away from the player.
    /// </summary>
    static void SinglePlayer()
    {
        GameObject canvas = Ui("Canvas", null);
        GameObject pointer = Engine.Prefab(Picture(null, "pointer"));

        // Thing puts the player at (0, 0, -5).
        GameObject playerObject = Thing("Player", "Player", 0, 0, typeof(Rigidbody), typeof(AudioSource), typeof(playerController));
        playerController player = playerObject.GetComponent<playerController>();
        player.speed = 6;
        player.rotSpeed = 200;
        player.startWait = 5;
        player.starCollect = new AudioClip("starCollect");
        player.bulletHit = new AudioClip("bulletHit");
        player.RedPlane = new Sprite("RedPlane");
        player.GreenPlane = new Sprite("GreenPlane");
        player.EnemyPlane = new Sprite("EnemyPlane");
        player.BlackPlane = new Sprite("BlackPlane");
        player.BluePlane = new Sprite("BluePlane");
        // The enemy planes start hidden at (0, 20).
        player.enemyPlane1 = Hide(Thing("enemyPlane1", "Enemy", 0, 20, typeof(Rigidbody)));
        player.enemyPlane2 = Hide(Thing("enemyPlane2", "Enemy", 0, 20, typeof(Rigidbody)));

        GameObject cam = player.mainCamera = Obj("Main Camera", null, typeof(Camera), typeof(maincamerascript), typeof(ShakeCamera));
        cam.tag = "MainCamera";
        // The camera sits 5 units behind the plane.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.GetComponent<ShakeCamera>().enabled = false;
        player.adsController = Obj("AdsController", null, typeof(AdsController));

        // Prefabs: the player's weapons and the effects.
        player.BigExplosion = Engine.Prefab(Body("BigExplosion", typeof(FadeByTime)));
        player.bullet = Engine.Prefab(Thing("bullet", "bullet", 0, 0, typeof(Rigidbody)));
        player.bullet.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        // The player's rockets use speed 12 and carry the Missile tag from Rocket.
        player.missile = Engine.Prefab(Rocket("rocket", 12));
        player.mine = Engine.Prefab(Thing("mine", "mine", 0, 0, typeof(MineController)));
        player.sheild = Engine.Prefab(Thing("sheild", "sheild", 0, 0));
        player.missileGuided = Engine.Prefab(Thing("missileGuided", "missileGuided", 0, 0, typeof(Rigidbody), typeof(missilePlayerGuided)));
        missilePlayerGuided guided = player.missileGuided.GetComponent<missilePlayerGuided>();
        guided.maxForward = 12;
        guided.mRotspeed = 180;
        guided.blinkSpeed = 5;
        // There are five trail prefabs. trails[0] is also the enemy missile's trail below.
        GameObject[] trails = Enumerable.Range(1, 5).Select(i => Engine.Prefab(Body("missileTrail" + i, typeof(FadeByTime)))).ToArray();
        guided.missileTrail1 = trails[0];
        guided.missileTrail2 = trails[1];
        guided.missileTrail3 = trails[2];
        guided.missileTrail4 = trails[3];
        guided.missileTrail5 = trails[4];
        guided.missile1 = new Sprite("missile1");
        guided.missile2 = new Sprite("missile2");
        guided.missile3 = new Sprite("missile3");
        guided.missile4 = new Sprite("missile4");
        guided.missile5 = new Sprite("missile5");

        // In play: stars and power-ups near the start, enemy weapons further out.
        GameObject starPrefab = Engine.Prefab(Star("star", 0, 0, null, pointer));
        starPrefab.GetComponent<starPointer>().starPrefab = starPrefab;
        Star("star1", 6, 0, starPrefab, pointer);
        Star("star2", 0, 4, starPrefab, pointer);
        Star("star3", -6, 3, starPrefab, pointer);
        Thing("powerUp1", "powerUp", 0, -4, typeof(PowerUpController));
        Thing("powerUp2", "powerUp", -5, -4, typeof(PowerUpController));
        missileController1 enemyMissile = Thing("enemyMissile", "missile1", -15, 8, typeof(Rigidbody), typeof(missileController1)).GetComponent<missileController1>();
        enemyMissile.maxForward = 8;
        enemyMissile.mRotspeed = 60;
        enemyMissile.blinkSpeed = 5;
        enemyMissile.missileTrailPrefab = trails[0];
        enemyMissile.SmallExplosion = Engine.Prefab(Body("SmallExplosion"));
        // The copy is made after the fields are set, so enemyMissile2 shares its settings at (-40,
        // 12, -5). The name is set to replace the one Instantiate gives the copy.
        GameObject.Instantiate(enemyMissile.gameObject, new Vector3(-40, 12, -5), Quaternion.identity).name = "enemyMissile2";
        GameObject enemyRocket = Rocket("enemyRocket", 5, typeof(rocketPointer));
        // Rocket places the object at the origin, so the position is set afterwards. Turning 180°
        // about z points it the opposite way.
        enemyRocket.transform.position = new Vector3(20, -3, -5);
        enemyRocket.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        enemyRocket.GetComponent<rocketPointer>().pointerPrefab = pointer;
        enemyRocket.GetComponent<rocketPointer>().blinkSpeed = 10;
        Thing("enemyMine", "mine", -8, -6, typeof(MineController));

        // The screen: scores, health, the stick and the fire buttons.
        player.scoreTextStar = Label(canvas, "scoreTextStar", "0");
        player.scoreTextPlane = Label(canvas, "scoreTextPlane", "0");
        player.timeText = Label(canvas, "timeText");
        player.healthBarOuter = Picture(canvas, "healthBarOuter");
        player.healthBarInner = Picture(canvas, "healthBarInner");
        // A scale of 3 in x is the full bar length.
        player.healthBarInner.transform.localScale = new Vector3(3, 1, 1);
        player.pauseButton = Btn(canvas, "pauseButton", player.pauseGame);
        player.objectiveText = Hide(Label(canvas, "objectiveText", "Objective complete").gameObject);
        player.missionText = Hide(Label(canvas, "missionText", "Mission complete").gameObject);
        player.control = Picture(canvas, "Controller_Outer");
        player.InnerCircle = Picture(player.control, "Inner_Circle");
        player.InnerStatic = Picture(player.control, "Inner_Static");

        GameObject fire = player.allFireButtons = Ui("allFireButtons", canvas, typeof(JoystickPositionController));
        JoystickPositionController layout = fire.GetComponent<JoystickPositionController>();
        // The bullet button's event trigger calls SetCanFireTrue on press and SetCanFireFalse on release.
        player.bulletButton = layout.bulletButton = At(Picture(fire, "bulletButton"), 0, 150);
        player.bulletButton.AddComponent<BulletButtonController>().player = player;
        // Show prints the newline as "Bullets / x100".
        player.bulletButtonText = Label(player.bulletButton, "bulletButtonText", "Bullets\nx100");
        // Only the bullet button starts visible. The mine, rocket and guided missile buttons are
        // hidden.
        player.mineButton = layout.mineButton = Hide(Btn(fire, "mineButton", player.FireMine));
        player.mineButtonText = Label(player.mineButton, "mineButtonText", "Mine\nx3");
        player.fireButton = layout.rocketsButton = Hide(Btn(fire, "fireButton", player.FireMissile));
        player.fireButtonText = Label(player.fireButton, "fireButtonText", "Rockets\nx3");
        player.missileGuidedButton = layout.missileButton = Hide(Btn(fire, "missileGuidedButton", player.GuidedMissile));

        // The mission goals shown at start, with the pause panel below them.
        MissionsTextAtStart goals = Ui("missionsText", canvas, typeof(MissionsTextAtStart)).GetComponent<MissionsTextAtStart>();
        goals.obj1 = Goal(goals.gameObject, "obj1");
        goals.obj2 = Goal(goals.gameObject, "obj2");
        goals.obj3 = Goal(goals.gameObject, "obj3");
        // As a child of missionsText, the pause panel is hidden whenever missionsText is inactive.
        GameObject pause = player.pausePanel = Hide(Ui("pausePanel", goals.gameObject));
        player.missionSetText = Label(pause, "missionSetText");
        player.pausePanelText1 = Label(pause, "pausePanelText1");
        player.pausePanelText2 = Label(pause, "pausePanelText2");
        player.pausePanelText3 = Label(pause, "pausePanelText3");
        player.check1 = Hide(Picture(pause, "check1", "checkMark"));
        player.check2 = Hide(Picture(pause, "check2", "checkMark"));
        player.check3 = Hide(Picture(pause, "check3", "checkMark"));
        player.skip1 = Picture(pause, "skip1");
        player.skip2 = Picture(pause, "skip2");
        player.skip3 = Picture(pause, "skip3");
        Btn(pause, "continueBtn", player.continueGame);
        Btn(pause, "restartBtn", player.RestartGame);
        Btn(pause, "homeBtn", player.LoadHome);
        player.muteBtn = Hide(Btn(pause, "muteBtn", player.muteAudio));
        player.unmuteBtn = Hide(Btn(pause, "unmuteBtn", player.unmuteAudio));
        player.adsPanel = Hide(Ui("adsPanel", canvas));

        GameObject over = player.panel = Hide(Ui("gameOverPanel", canvas));
        player.highScore = Label(over, "highScore");
        player.yourScore = Label(over, "yourScore");
        player.muteBtn1 = Hide(Btn(over, "muteBtn1", player.muteAudio));
        player.unmuteBtn1 = Hide(Btn(over, "unmuteBtn1", player.unmuteAudio));
        Btn(over, "overRestart", player.RestartGame);
        Btn(over, "overHome", player.LoadHome);

        // The respawn button's two calls: hide the offer, then respawn.
        GameObject respawn = player.respawnPanel = Hide(Ui("respawnPanel", canvas));
        // The lambda captures respawn and player from this scope.
        Btn(respawn, "respawnBtn", () => { respawn.SetActive(false); player.RespawnPlane(); });
        Btn(respawn, "respawnBack", player.RespawnPanelBack);
    }

    /// <summary>A sprite in the world at z -5 with a BoxCollider and a tag.</summary>
    static GameObject Thing(string name, string tag, float x, float y, params Type[] components)
    {
        // Every Thing gets a BoxCollider at z -5, the plane's depth.
        GameObject g = Body(name, components.Concat(new[] { typeof(BoxCollider) }).ToArray());
        g.tag = tag;
        g.transform.position = new Vector3(x, y, -5);
        return g;
    }

    static GameObject Rocket(string name, float speed, params Type[] components)
    {
        // Rigidbody, AudioSource and missileController always come first, then the extra
        // components.
        GameObject g = Thing(name, "Missile", 0, 0, new[] { typeof(Rigidbody), typeof(AudioSource), typeof(missileController) }.Concat(components).ToArray());
        g.GetComponent<missileController>().speed = speed;
        g.GetComponent<AudioSource>().clip = new AudioClip("rocketSound");
        return g;
    }

    static GameObject Star(string name, float x, float y, GameObject prefab, GameObject pointer)
    {
        // Stars carry the "star" tag.
        GameObject g = Thing(name, "star", x, y, typeof(starPointer));
        g.GetComponent<starPointer>().pointerPrefab = pointer;
        g.GetComponent<starPointer>().starPrefab = prefab;
        return g;
    }

    /// <summary>A goal label with its done mark as a child image.</summary>
    static Text Goal(GameObject parent, string name)
    {
        Text goal = Label(parent, name);
        Picture(goal.gameObject, name + "Done", "checkMark");
        // The label is hidden only after its done mark is added, so the mark appears whenever the
        // label is shown.
        Hide(goal.gameObject);
        return goal;
    }
}
