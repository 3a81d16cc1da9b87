// The host's scenes: what the editor's scene and prefab files would hold, built when a scene loads.
using System.Collections.Generic;
using Facebook.Unity.Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These two names are matched by Build. The other scene names are written literally there.
    /// </summary>
    public const string JoystickDemo = "JoystickDemo";
    public const string FacebookExamples = "FacebookExamples";

    // Assets shared by the scenes, as the project's material file would be.
    static Material shipMaterial;

    /// <summary>
    /// The name is compared against each known scene separately. An unknown name builds nothing.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Menu") Menu();
        if (scene == "Tutorial") Tutorial();
        if (scene == "spaceio") Round();
        if (scene == JoystickDemo) Demo();
        if (scene == FacebookExamples) Facebook();
    }

    /// <summary>
    /// A new material is made on each Start. The menu script, every ship shop and every colour shop
    /// are handed this same instance, so any change made through one holder is seen by all.
    /// </summary>
    public static void NewAssets() { shipMaterial = new Material { name = "ShipMaterial" }; }

    /// <summary>
    /// The tag is set at creation. SetParent with false keeps the position local, so (x, y) is
    /// relative to the parent and z is 0. A null parent makes a root object.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Makes a child object of the parent that carries one new component of type T. The component
    /// is returned, not the object.
    /// </summary>
    static T Part<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI t = Part<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A square UI rect of side `size`, placed locally in the parent.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, float x, float y, float size)
    {
        RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        rect.localPosition = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(size, size);
        return rect;
    }

    static void Menu()
    {
        // The canvas is a root object. The MenuScript and every shop entry hang below it.
        Transform canvas = Make("Canvas").transform;
        MenuScript menu = Part<MenuScript>("MenuManager", canvas);
        menu.NameInput = Part<TMP_InputField>("NameInput", canvas);
        menu.balance = Text("Balance", canvas);
        menu.lvltext = Text("Level", canvas);
        menu.anim = menu.gameObject.AddComponent<Animator>();
        menu.shipcolor = shipMaterial;

        // These are parallel arrays, read at the same index. basicship costs 0 and needs level 0,
        // tankship costs 150 at level 2, and fastship costs 200 at level 4.
        string[] classes = { "basicship", "tankship", "fastship" };
        int[] prices = { 0, 150, 200 };
        int[] levels = { 0, 2, 4 };
        for (int i = 0; i < classes.Length; i++)
        {
            // Entries are named with the same class strings that Ship.Start reads back from
            // PlayerPrefs "shipclass". They are tagged "shipinshop".
            GameObject entry = Make(classes[i], canvas, tag: "shipinshop");
            shop s = entry.AddComponent<shop>();
            s.price = prices[i];
            s.NeededLevel = levels[i];
            s.shipcolor = shipMaterial;
            s.buybutton = Part<Button>("Buy", entry.transform);
            s.equipbutton = Part<Button>("Equip", entry.transform);
            // The equip text sits under the equip button, not under the entry.
            s.eqipButtontext = Text("EquipText", s.equipbutton.transform);
            s.pricetext = Text("Price", entry.transform);
            s.healthslider = Part<Slider>("HealthSlider", entry.transform);
            s.damageslider = Part<Slider>("DamageSlider", entry.transform);
            s.firerateslider = Part<Slider>("FireRateSlider", entry.transform);
            s.HealthText = Text("Health", entry.transform);
            s.AttackText = Text("Attack", entry.transform);
            s.FireRateText = Text("FireRate", entry.transform);
            s.upgradeinfopanel = Make("UpgradeInfo", entry.transform);
            // The level text lives inside the upgrade panel.
            s.level = Text("ShipLevel", s.upgradeinfopanel.transform);
        }

        // Three colour shops, red, blue and green, as pure RGB.
        string[] colours = { "red", "blue", "green" };
        Color[] values = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0) };
        for (int i = 0; i < colours.Length; i++)
        {
            colorshop c = Part<colorshop>(colours[i], canvas);
            c.color = values[i];
            c.shipcolor = shipMaterial;
            c.buybutton = Part<Button>("Buy", c.transform);
            c.equipbutton = Part<Button>("Equip", c.transform);
            c.equiptext = Text("EquipText", c.equipbutton.transform);
        }

        moveshop scroll = Part<moveshop>("ShopScroll", canvas);
        // The scrollbar is a sibling on the canvas, not a child of ShopScroll.
        scroll.scrollbar = Part<Scrollbar>("Scrollbar", canvas);
        Make("MenuShip").AddComponent<rotateShipMenu>();
        // Ship.Awake looks up an object by the name "Color" to read the player's colour, so this
        // name matters.
        Make("Color").AddComponent<color>();
    }

    // The ship prefab's parts: a Ship with its thrust effects, and a gun with two muzzles that shooting fires from.
    static Ship ShipObject(string name, string tag, float x, float y, Color colour, float health, float damage, float firerate)
    {
        // The ship is a tagged root object with a collider, so lasers and pickups reach its
        // OnTriggerEnter.
        GameObject go = Make(name, null, x, y, tag);
        go.AddComponent<Collider>();
        Ship ship = go.AddComponent<Ship>();
        ship.color = colour;
        ship.health = health;
        ship.damage = damage;
        ship.firerate = firerate;
        // Ship.Start copies this value into fullfuel, so fuel pickups refill to 30. Outside the
        // tutorial the player burns 1 per second, so the round ends after 30 s with no pickup.
        ship.fuel = 30;
        ship.thrust1 = Part<ParticleSystem>("Thrust", go.transform);
        ship.thrustboosted = Part<ParticleSystem>("ThrustBoosted", go.transform);
        // The boosted flame stays hidden until Ship.SpeedBoost swaps it for the normal one.
        ship.thrustboosted.gameObject.SetActive(false);
        shooting gunner = go.AddComponent<shooting>();
        GameObject gun = Make("Gun", go.transform);
        gunner.GUN = gun.AddComponent<Gun>();
        // Two muzzles sit 0.6 forward of the gun and 0.3 to either side.
        Make("MuzzleLeft", gun.transform, 0.6f, 0.3f);
        Make("MuzzleRight", gun.transform, 0.6f, -0.3f);
        // Guns holds a single gun, which Host.Show reads at index 0.
        gunner.Guns = new GameObject[] { gun };
        gunner.ship = go.transform;
        return ship;
    }

    static FixedJoystick FixedStick(Transform canvas)
    {
        FixedJoystick stick = Part<FixedJoystick>("Joystick", canvas);
        // The fixed ring sits at (150, 150) and is 200 wide. The 80-wide handle starts at its
        // centre.
        stick.background = Rect("Background", stick.transform, 150, 150, 200);
        stick.handle = Rect("Handle", stick.background, 0, 0, 80);
        return stick;
    }

    static Ship Player(Transform canvas)
    {
        // These stats hold only until Ship.Start replaces them from the saved class. A basicship
        // at level 0 gives the same 100, 2 and 2. The colour is also replaced, in Awake.
        Ship player = ShipObject("Player", "Player", 0, 0, new Color(1, 0, 0), 100, 2, 2);
        movement move = player.gameObject.AddComponent<movement>();
        move.movementSpeed = 5;
        move.rotationSpeed = 10;
        move.joystick = FixedStick(canvas);
        return player;
    }

    static LeaderBoard Board(Transform canvas)
    {
        // A root object named "LeaderBoard", which Ship.Start finds by that name.
        LeaderBoard board = Make("LeaderBoard").AddComponent<LeaderBoard>();
        board.respawntext = Text("RespawnText", canvas);
        // The respawn text starts hidden.
        board.respawntext.gameObject.SetActive(false);
        board.cooldown = Part<Cooldown>("Cooldown", canvas);
        return board;
    }

    static GameObject Meteor(string name, float size, float x, float y)
    {
        // Meteors are tagged "meteor" and carry a collider. Their health bar colours are green,
        // then red.
        GameObject go = Make(name, null, x, y, "meteor");
        go.AddComponent<Collider>();
        meteor m = go.AddComponent<meteor>();
        m.healthbar = Part<Image>("HealthBar", go.transform);
        m.colors = new Color[] { new Color(0, 1, 0), new Color(1, 0, 0) };
        // The size is given as a cube of side `size` on the Sphere child's renderer bounds.
        Part<Renderer>("Sphere", go.transform).bounds = new Bounds(Vector3.zero, new Vector3(size, size, size));
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject go = Make(name, null, 0, 0, tag);
        // Objects flagged this way are handed to the managers' pools as templates.
        go.isPrefab = true;
        return go;
    }

    static GameObject Pickup(string name, string tag)
    {
        GameObject go = Prefab(name, tag);
        go.AddComponent<Collider>();
        return go;
    }

    static GameObject Laser(string name)
    {
        // The "laser" tag and the laser component are both needed, because Ship.OnTriggerEnter
        // checks the tag and then reads the component.
        GameObject go = Pickup(name, "laser");
        go.AddComponent<laser>();
        return go;
    }

    static GameObject Effect(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    static GameObject Rocket()
    {
        GameObject go = Prefab("navigatedrocket");
        go.AddComponent<HomingProjectile>();
        // The tag and component sit on the child. Ship.OnTriggerEnter disables
        // collider.transform.root, so a warhead hit hides the whole rocket.
        GameObject warhead = Make("rocketlaser", go.transform, 0, 0, "laser");
        warhead.AddComponent<Collider>();
        warhead.AddComponent<laser>();
        return go;
    }

    static GameObject MeteorPrefab(string name, float size)
    {
        GameObject go = Meteor(name, size, 0, 0);
        go.isPrefab = true;
        return go;
    }

    static GameObject Rotator()
    {
        GameObject go = Prefab("rotator");
        go.AddComponent<RotateAround>();
        return go;
    }

    static void Tutorial()
    {
        Transform canvas = Make("TutorialCanvas").transform;
        // The tutorial manager and its animator sit on the canvas itself.
        TutorialManager manager = canvas.gameObject.AddComponent<TutorialManager>();
        manager.anim = canvas.gameObject.AddComponent<Animator>();
        manager.PlayerShip = Player(canvas);
        manager.lowfuel = Text("LowFuel", canvas, "LOW FUEL");
        manager.firstkilltext = Text("FirstKillText", canvas);
        manager.secondkilltext = Text("SecondKillText", canvas);
        manager.currentplayerlevel = Text("CurrentLevel", canvas);
        manager.nextplayerlevel = Text("NextLevel", canvas);
        manager.playerlevelslider = Part<Slider>("LevelSlider", canvas);
        manager.RotateAroundObject = Rotator();
        // A size-2 meteor at (6, 3) and a size-3 meteor at (-6, -3).
        manager.meteor1 = Meteor("Meteor1", 2, 6, 3);
        manager.meteor2 = Meteor("Meteor2", 3, -6, -3);
        Board(canvas);
        manager.pools = new List<TutorialManager.pool>();
        // Each template object is its own key, so the two Laser calls give two entries. The pool
        // tag is the prefab's name, for example "lasers" with 20.
        foreach (KeyValuePair<GameObject, int> pool in new Dictionary<GameObject, int> {
            { Laser("lasers"), 20 }, { Laser("lasersblue"), 20 }, { Effect("meteorexplode"), 3 },
            { Effect("meteorhit"), 5 }, { Pickup("diamonds", "diamond"), 10 } })
            manager.pools.Add(new TutorialManager.pool { tag = pool.Key.name, prefab = pool.Key, size = pool.Value });
    }

    static void Round()
    {
        // The round's canvas also carries the gamemanager, its animator and its end effect.
        Transform canvas = Make("maincanvas").transform;
        gamemanager manager = canvas.gameObject.AddComponent<gamemanager>();
        manager.anim = canvas.gameObject.AddComponent<Animator>();
        manager.endeffect = canvas.gameObject.AddComponent<ParticleSystem>();
        manager.PlayerShip = Player(canvas);
        manager.lowfuel = Text("LowFuel", canvas, "LOW FUEL");
        manager.firstplace = Text("FirstPlace", canvas);
        manager.secondplace = Text("SecondPlace", canvas);
        manager.thirdplace = Text("ThirdPlace", canvas);
        manager.firstkilltext = Text("FirstKillText", canvas);
        manager.secondkilltext = Text("SecondKillText", canvas);
        manager.currentplayerlevel = Text("CurrentLevel", canvas);
        manager.nextplayerlevel = Text("NextLevel", canvas);
        manager.playerlevelslider = Part<Slider>("LevelSlider", canvas);
        // The end screen groups the seven place texts with the place, diamond and coin texts.
        Transform end = Make("EndScreen", canvas).transform;
        manager.firstplace2 = Text("1st", end);
        manager.secondplace2 = Text("2nd", end);
        manager.thirdplace2 = Text("3rd", end);
        manager.fourthplace = Text("4th", end);
        manager.fifthplace = Text("5th", end);
        manager.sixthplace = Text("6th", end);
        manager.seventhplace = Text("7th", end);
        manager.endtextposition = Text("Place", end);
        manager.meteorscollected = Text("Diamonds", end);
        manager.moneytext = Text("Coins", end);
        manager.RotateAroundObject = Rotator();
        Board(canvas);

        // Six colours, used in order, one per enemy.
        Color[] colours = { new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0, 1), new Color(0, 1, 1), new Color(1, 0.5f, 0) };
        NameChanger names = Make("NameChanger").AddComponent<NameChanger>();
        // Eight names are handed over for six enemies.
        names.names = new string[] { "Nova", "Orion", "Vega", "Lyra", "Rigel", "Altair", "Sirius", "Deneb" };
        names.enemies = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Enemies sit every 60° on a circle of radius 12 around the origin. For i = 1, that is
            // (6, about 10.39), inside the arena radius of 20.
            float angle = i * 60 * Mathf.Deg2Rad, x = 12 * (float)System.Math.Cos(angle), y = 12 * (float)System.Math.Sin(angle);
            // Ship.Start replaces stats only for the Player tag, so enemies keep health 10, damage
            // 2 and fire rate 1. Their names Enemy1 to Enemy6 are what lasers record as owners.
            Ship ship = ShipObject("Enemy" + (i + 1), "enemy", x, y, colours[i], 10, 2, 1);
            enemy ai = ship.gameObject.AddComponent<enemy>();
            ai.movementSpeed = 3;
            // Three waypoints, looped by enemy.Update: the start position, half-way in and shifted
            // up 4, and 1.2 times out and shifted right 3. For i = 0 they are (12, 0), (6, 4) and
            // (17.4, 0).
            ai.waypoints = new Transform[] { Make("Waypoint", null, x, y).transform, Make("Waypoint", null, x * 0.5f, y * 0.5f + 4).transform, Make("Waypoint", null, x * 1.2f + 3, y * 1.2f).transform };
            names.enemies[i] = ship.gameObject;
        }

        manager.pools = new List<gamemanager.Pool>();
        foreach (KeyValuePair<GameObject, int> pool in new Dictionary<GameObject, int> {
            { MeteorPrefab("meteor1", 2), 15 }, { MeteorPrefab("meteor2", 3), 15 }, { Laser("lasers"), 40 },
            { Laser("lasersblue"), 20 }, { Rocket(), 2 }, { Effect("meteorexplode"), 3 }, { Effect("meteorhit"), 5 },
            { Pickup("diamonds", "diamond"), 20 }, { Pickup("damageboost", "damageboost"), 3 },
            { Pickup("healthadd", "healthadd"), 3 }, { Pickup("speedboost", "speedboost"), 3 }, { Pickup("fuel", "fuel"), 2 } })
        {
            // Only healthadd and speedboost get extra behaviour. The other pickups are a tag and a
            // collider.
            if (pool.Key.name == "healthadd") pool.Key.AddComponent<HealthBoost>();
            if (pool.Key.name == "speedboost") pool.Key.AddComponent<speedboost>();
            // The pool tag equals the prefab name, for example "fuel" with 2.
            manager.pools.Add(new gamemanager.Pool { tag = pool.Key.name, prefab = pool.Key, size = pool.Value });
        }
    }

    // The joystick package's demo: one floating stick moving a 2D and a 3D player.
    static void Demo()
    {
        Transform canvas = Make("Canvas").transform;
        // One floating stick drives both example players. Host's touch lines reach it because it
        // is a Joystick.
        FloatingJoystick stick = Part<FloatingJoystick>("Joystick", canvas);
        stick.background = Rect("Background", stick.transform, 0, 0, 200);
        stick.handle = Rect("Handle", stick.background, 0, 0, 80);
        Make("Player2D").AddComponent<Player2DExample>().joystick = stick;
        Make("Player3D").AddComponent<Player3DExample>().joystick = stick;
    }

    // The SDK example's three screens and their log.
    static void Facebook()
    {
        // Four root objects: three screens and the log they all write to.
        Make("AccessTokenMenu").AddComponent<AccessTokenMenu>();
        Make("AppEvents").AddComponent<AppEvents>();
        Make("AppLinks").AddComponent<AppLinks>();
        Make("LogView").AddComponent<LogView>();
    }
}
