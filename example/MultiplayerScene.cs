using System;
using System.Linq;
using System.Reflection;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 2, the multiplayer match: the lobby (name input, lobby manager and player prefab) and
    /// the play objects the network scripts find by name or tag. The play area is 90 units
    /// square around the origin, tiled by nine 20-unit backgrounds. Colliders are 20 units deep, as
    /// the local plane flies at z -5.
    /// </summary>
    static void Multiplayer()
    {
        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(MainCameraScriptNetwork), typeof(ShakeCameraNetwork));
        cam.tag = "MainCamera";
        // The camera sits 10 units behind the plane at z -5.
        cam.transform.position = new Vector3(0, 0, -15);
        cam.GetComponent<ShakeCameraNetwork>().enabled = false;
        for (int i = 0; i < 9; i++)
        {
            // A 3×3 grid of tile centres: i 0 is at (-20, -20), i 4 at (0, 0) and i 8 at (20, 20).
            At(Body("background " + (i + 1), typeof(BackgroundNetwork)), 20 * (i % 3 - 1), 20 * (i / 3 - 1));
        }

        GameObject canvas = Ui("Canvas", null);
        GameObject lobby = Ui("LobbyPanel", canvas);
        GameObject names = Ui("NameController", lobby, typeof(NameController));
        NameController nameController = names.GetComponent<NameController>();
        nameController.namePlaceholder = Label(names, "namePlaceholder").gameObject;
        nameController.text = Label(names, "nameText").gameObject;
        Text showText = Label(names, "showText");
        // The showText object stays active while its Text starts disabled.
        showText.enabled = false;
        nameController.showText = showText.gameObject;

        GameObject fire = Ui("FireButtons", canvas, typeof(WeaponsControllerNetwork), typeof(JoystickPositionController));
        WeaponsControllerNetwork weapons = fire.GetComponent<WeaponsControllerNetwork>();
        JoystickPositionController layout = fire.GetComponent<JoystickPositionController>();
        // Each fire button is shared by the weapons controller and the layout, and starts at y
        // 150.
        layout.bulletButton = weapons.bulletButton = FireButton(fire, "bulletButton", 150);
        layout.mineButton = weapons.mineButton = FireButton(fire, "mineButton", 150);
        layout.missileButton = weapons.missileButton = FireButton(fire, "missileButton", 150);
        layout.rocketsButton = weapons.rocketButton = FireButton(fire, "rocketButton", 150);
        // The shield button takes the speed boost's place in the layout, above the bullet button.
        layout.speedBoostButton = weapons.sheildButton = FireButton(fire, "sheildButton", 350);
        GameObject stick = Picture(canvas, "Controller_Outer");
        Picture(stick, "Inner_Circle");
        Picture(stick, "Inner_Static");
        // A scale of 3 in x makes the bar three times as long.
        Picture(canvas, "BigHealthBarInner").transform.localScale = new Vector3(3, 1, 1);
        Text playerLeft = Label(canvas, "playerLeftText");
        Hide(playerLeft.gameObject);
        Obj("LocalPlayerReference", null, typeof(LocalPlayerReference)).GetComponent<LocalPlayerReference>().playerLeftText = playerLeft;
        Picture(canvas, "LoadingImage");
        Obj("MatchLengthReference", null, typeof(MatchLengthReference));

        // The network scripts find these by tag, so a renamed tag leaves them unfound.
        At(Obj("SpawnPoint 1", null), -20, -10).tag = "SpawnPoint";
        At(Obj("SpawnPoint 2", null), 20, 10).tag = "SpawnPoint";
        At(Obj("PowerSpawnPoint 1", null), 0, 20).tag = "PowerSpawnPoint";
        At(Obj("PowerSpawnPoint 2", null), -30, -20).tag = "PowerSpawnPoint";
        // Deep gives the power-up a 20-unit-deep collider that reaches the planes' z.
        GameObject powerUp = Engine.Prefab(Deep("powerUp"));
        powerUp.tag = "powerUp";
        Obj("PowerSpawner", null, typeof(PowerSpawnerNetwork)).GetComponent<PowerSpawnerNetwork>().powerUpPrefab = powerUp;

        GameObject explosion = Engine.Prefab(Body("BigExplosion"));
        GameObject player = Deep("Player", typeof(PlayerIdentity), typeof(PlayerNetworkManager), typeof(PlayerController_Network),
            typeof(PlayerHealth), typeof(PlayerShoot), typeof(PlayerSyncPos), typeof(ScoreControllerNetwork), typeof(BoundaryController),
            typeof(PlaneIndicatorNetwork), typeof(PowerupIndicatorNetwork), typeof(Rigidbody));
        player.tag = "Player";
        PlayerNetworkManager manager = player.GetComponent<PlayerNetworkManager>();
        // The bars are built at (0, 1) and then parented without keeping world position. That
        // keeps the local (0, 1), so they sit one unit above the plane.
        manager.healthBarOuter = At(Body("healthBarOuter"), 0, 1);
        manager.healthBarInner = At(Body("healthBarInner"), 0, 1);
        manager.healthBarOuter.transform.SetParent(player.transform, false);
        manager.healthBarInner.transform.SetParent(player.transform, false);
        // The inner bar's x scale is its length, 2 at full.
        manager.healthBarInner.transform.localScale = new Vector3(2, 0.2f, 1);
        Engine.Prefab(player);
        manager.orangePlane = new Sprite("orangePlane");
        manager.plane2 = new Sprite("plane2");
        manager.plane3 = new Sprite("plane3");
        manager.plane4 = new Sprite("plane4");
        manager.bluePlane = new Sprite("bluePlane");
        manager.redPlane = new Sprite("redPlane");
        manager.greenPlane = new Sprite("greenPlane");
        manager.blackPlane = new Sprite("blackPlane");
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        health.healthBar = manager.healthBarInner.transform;
        health.BigExplosion = explosion;
        PlayerController_Network controller = player.GetComponent<PlayerController_Network>();
        controller.speed = 5;
        controller.rotSpeed = 180;
        // The controller starts disabled.
        controller.enabled = false;
        PlayerSyncPos syncPos = player.GetComponent<PlayerSyncPos>();
        syncPos.lerpRate = 15;
        syncPos.rotSpeed = 360;
        // myTransform is not reachable as a plain field, so it is set by reflection.
        Inspector(syncPos, "myTransform", player.transform);
        BoundaryController boundary = player.GetComponent<BoundaryController>();
        // The limits of ±45 match the 90-unit play square.
        boundary.xMin = boundary.yMin = -45;
        boundary.xMax = boundary.yMax = 45;
        boundary.enabled = false;
        // The pointer prefabs are parentless UI pictures.
        player.GetComponent<PlaneIndicatorNetwork>().pointerPrefab = Engine.Prefab(Picture(null, "planePointer"));
        player.GetComponent<PowerupIndicatorNetwork>().pointerPrefab = Engine.Prefab(Picture(null, "powerPointer"));
        player.GetComponent<PowerupIndicatorNetwork>().enabled = false;

        PlayerShoot shoot = player.GetComponent<PlayerShoot>();
        shoot.bulletPrefab = Engine.Prefab(Deep("bullet", typeof(BulletControllerNetwork), typeof(Rigidbody)));
        shoot.minePrefab = Engine.Prefab(Deep("mine", typeof(MineControllerNetwork)));
        shoot.minePrefab.GetComponent<MineControllerNetwork>().BigExplosion = explosion;
        shoot.rocketPrefab = Engine.Prefab(Deep("rocket", typeof(RocketControllerNetwork), typeof(AudioSource), typeof(Rigidbody)));
        shoot.rocketPrefab.GetComponent<RocketControllerNetwork>().BigExplosion = explosion;
        shoot.rocketPrefab.GetComponent<AudioSource>().clip = new AudioClip("rocket");
        shoot.sheildPrefab = Engine.Prefab(Deep("sheild"));
        shoot.sheildPrefab.tag = "sheild";
        shoot.missilePrefab = Engine.Prefab(Deep("missile", typeof(MissileContollerNetwork), typeof(MissileIndicatorNetwork), typeof(Rigidbody)));
        shoot.missilePrefab.tag = "Missile";
        shoot.missilePrefab.GetComponent<MissileIndicatorNetwork>().missilePointer = Engine.Prefab(Picture(null, "missilePointer"));
        MissileContollerNetwork missile = shoot.missilePrefab.GetComponent<MissileContollerNetwork>();
        missile.BigExplosion = explosion;
        missile.maxForward = 8;
        missile.mRotspeed = 120;
        missile.blinkSpeed = 14;
        // Fields missile1 to missile6 and missileTrail1 to missileTrail6 must exist on the
        // component, or Inspector throws while the scene builds.
        for (int i = 1; i <= 6; i++)
        {
            Inspector(missile, "missile" + i, new Sprite("missile" + i));
            Inspector(missile, "missileTrail" + i, Engine.Prefab(Body("missileTrail" + i, typeof(FadeByTime))));
        }

        // The lobby manager is built last, once the player prefab is fully wired.
        GameObject lobbyManager = Obj("LobbyManager", null, typeof(LobbyManager), typeof(NetworkLobbyHook));
        lobbyManager.GetComponent<LobbyManager>().lobbyPanel = lobby;
        lobbyManager.GetComponent<LobbyManager>().gamePlayerPrefab = player;
    }

    /// <summary>A body with a BoxCollider 20 units deep, as the local plane flies at z -5.</summary>
    static GameObject Deep(string name, params Type[] components)
    {
        GameObject g = Body(name, components.Concat(new[] { typeof(BoxCollider) }).ToArray());
        // For a body at z 0, a depth of 20 spans z -10 to 10, which covers the plane at z -5.
        g.GetComponent<BoxCollider>().size = new Vector3(1, 1, 20);
        return g;
    }

    static GameObject FireButton(GameObject parent, string name, float y)
    {
        GameObject g = At(Picture(parent, name), 0, y);
        g.AddComponent<Button>();
        return g;
    }

    /// <summary>Sets a field as the inspector does, [SerializeField] private ones too.</summary>
    static void Inspector(Component c, string field, object value)
    {
        // A field name that does not exist gives a null FieldInfo and a NullReferenceException.
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
    }
}
