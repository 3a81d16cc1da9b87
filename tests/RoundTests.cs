/*
 * Plays the round scene: setup of ships, pools and meteors, the top-three board, timed spawns,
 * flying, aiming and firing, damage, pickups and boosts, deaths and respawns, the fuel-out end
 * screen with its rewards and analytics event, level progress, and pool reuse. Each test reaches
 * the round through Play.ToRound as the returning pilot Ace. Time advances with wait commands in
 * 1/60-second frames, contacts are made with hit commands that name the two objects, and Spawn
 * places pooled objects directly. Paired waits just before and after a threshold fix the moment a
 * timed event fires.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    /// <summary>
    /// Takes an object from gamemanager's named pool at (x, y). The optional name lets hit commands
    /// and GameObject.Find reach it. An unknown pool name throws KeyNotFoundException, as the last
    /// test shows.
    /// </summary>
    static GameObject Spawn(string pool, float x, float y, string name = null)
    {
        GameObject spawned = gamemanager.instance.SpawnFromPool(pool, new Vector3(x, y, 0), Quaternion.identity);
        if (name != null) spawned.name = name;
        return spawned;
    }

    [Fact]
    public void RoundSetsUpNamesPoolsMeteorsAndCountsTheGame()
    {
        // Six enemies take names from the NameChanger list and ship numbers 1 to 6. Adding the
        // player gives seven scoreboard entries. The round starts with twelve pools and fifteen
        // meteors, and games_played counts this round as the first.
        Ship player = ToRound();
        Assert.Equal("Player", player.gameObject.tag);
        GameObject[] enemies = Active("enemy");
        Assert.Equal(6, enemies.Select(e => e.name).Intersect(Find<NameChanger>("NameChanger").names).Count());
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, enemies.Select(e => e.GetComponent<Ship>().shipNumber));
        Assert.Equal(12, gamemanager.instance.pooldictionary.Count);
        Assert.Equal(15, Active("meteor").Length);
        Assert.Equal(7, gamemanager.playersdictionary.Count);
        Assert.Equal(1, PlayerPrefs.GetInt("games_played"));
    }

    [Fact]
    public void BoardShowsTheTopThreeInShipColoursAsPointsChange()
    {
        // One addmoney press gives 100, enough to buy green at 20, so Ace's board line is drawn
        // green.
        Do("press basicship addmoney", "wait 0.1", "press green onbuy");
        ToRound();
        // Before any pickup Ace is not first. One diamond puts Ace at #1.
        Assert.NotEqual("#1 Ace", Text("FirstPlace"));
        Spawn("diamonds", 1, 0);
        Do("hit Player diamond");
        Assert.Equal("#1 Ace", Text("FirstPlace"));
        Assert.Equal(new Color(0, 1, 0), Find<TMPro.TextMeshProUGUI>("FirstPlace").color);

        Ship rival = Active("enemy")[2].GetComponent<Ship>();
        Spawn("diamonds", 1, 0);
        Spawn("diamonds", 1, 0);
        // Two diamonds carry the rival past Ace's one. The rival's line takes the rival ship's own
        // colour, and Ace moves to second place.
        Do("hit " + rival.name + " diamond", "hit " + rival.name + " diamond");
        Assert.Equal("#1 " + rival.name, Text("FirstPlace"));
        Assert.Equal(rival.color, Find<TMPro.TextMeshProUGUI>("FirstPlace").color);
        Assert.Equal("#2 Ace", Text("SecondPlace"));
    }

    [Fact]
    public void MeteorsAndPickupsComeEveryTenSecondsUpToTheCapAndFuelEveryFifteen()
    {
        ToRound();
        // At 9.8 s there are still the starting 15 meteors, and at 10 s there are 33, along with
        // three boost pickups. Fuel appears between 10 and 15 s. At 21 s the count is still 33, so
        // the second refill adds nothing past that cap.
        Do("wait 9.8");
        Assert.Equal(15, gamemanager.instance.meteorcount);
        Do("wait 0.2");
        Assert.Equal(33, gamemanager.instance.meteorcount);
        Assert.Equal(3, Active("damageboost").Length + Active("healthadd").Length + Active("speedboost").Length);
        Assert.Empty(Active("fuel"));
        Do("wait 5");
        Assert.Single(Active("fuel"));
        Do("wait 6");
        Assert.Equal(33, gamemanager.instance.meteorcount);
    }

    [Fact]
    public void FixedJoystickFliesTheShipAndLiftingStopsIt()
    {
        Ship player = ToRound();
        // A touch and a drag straight up read as direction (0, 1). At full input the ship climbs
        // about 5 units in one second with no sideways drift, and it does not move after the lift.
        Do("touch 150 150", "drag 150 350");
        Assert.Equal(new Vector2(0, 1), player.GetComponent<movement>().joystick.Direction);
        Vector3 start = player.transform.position;
        Do("wait 1");
        Assert.Equal(5f, player.transform.position.y - start.y, 1);
        Assert.Equal(start.x, player.transform.position.x, 2);
        Do("lift");
        Vector3 stop = player.transform.position;
        Do("wait 0.5");
        Assert.Equal(stop, player.transform.position);
    }

    [Fact]
    public void GunsAimAtTheNearestTargetOrTheEnemysOwn()
    {
        Ship player = ToRound();
        // A meteor placed 3 units straight above the player becomes the first gun's target, so the
        // gun turns to about 90 degrees.
        Spawn("meteor1", 0, 3, "Near");
        Do("wait 1");
        Gun gun = player.GetComponent<shooting>().Guns[0].GetComponent<Gun>();
        Assert.Equal("Near", gun.target.name);
        Assert.InRange(gun.transform.rotation.zAngle, 88f, 92f);
        // Each enemy's first gun aims at the same Transform as its AI target.
        foreach (GameObject ship in Active("enemy"))
            Assert.Same(ship.GetComponent<enemy>().target, ship.GetComponent<shooting>().Guns[0].GetComponent<Gun>().target);

        // With every enemy and meteor disabled, the gun has nothing to pick, and its target clears
        // to null.
        foreach (GameObject other in Active("enemy").Concat(Active("meteor"))) other.SetActive(false);
        Do("wait 0.1");
        Assert.Null(gun.target);
    }

    [Fact]
    public void VolleysFireFromBothMuzzlesAtTheFireRateAndVanishAfterTheirLife()
    {
        Ship player = ToRound();
        // After 1 s one volley of two lasers with damage 2 exists, and a second volley follows by
        // 1.5 s. The first pair is gone by 1.9 s. With DoubleDamage set, the next volley uses the
        // blue laser prefab.
        Do("wait 1");
        GameObject[] first = Lasers("Ace");
        Assert.Equal(2, first.Length);
        Assert.All(first, l => Assert.Equal(2f, l.GetComponent<laser>().damage));
        Do("wait 0.5");
        Assert.Equal(4, Lasers("Ace").Length);
        Do("wait 0.4");
        Assert.All(first, l => Assert.False(l.activeSelf));
        player.DoubleDamage = true;
        Do("wait 0.5");
        Assert.Contains(Lasers("Ace"), l => l.name == "lasersblue(Clone)");
    }

    [Fact]
    public void RocketHomesOnTheGunsTargetAndBurnsOut()
    {
        Ship player = ToRound();
        // With only the meteor named Far active, 10 units to the right, the rocket locks onto it.
        // Its first child is a laser warhead with damage 100 owned by Ace. After 1 s the rocket is
        // near x = 7, and by 3.1 s it has been disabled.
        Spawn("meteor1", 10, 0, "Far");
        foreach (GameObject other in Active("meteor").Concat(Active("enemy")).Where(o => o.name != "Far")) other.SetActive(false);
        Do("wait 0.5", "press Player ShootRocket");
        GameObject rocket = GameObject.Find("navigatedrocket(Clone)");
        Assert.Equal("Far", rocket.GetComponent<HomingProjectile>().target.name);
        laser warhead = rocket.transform.GetChild(0).GetComponent<laser>();
        Assert.Equal(100f, warhead.damage);
        Assert.Equal("Ace", warhead.LaserOwner);
        Do("wait 1");
        Assert.Equal(7f, rocket.transform.position.x, 0);
        Do("wait 2.1");
        Assert.False(rocket.activeSelf);
    }

    [Fact]
    public void MeteorTakesLaserDamageExplodesIntoDiamondsAndPushesShipsOut()
    {
        Ship player = ToRound();
        GameObject rock = Spawn("meteor1", 1, 1, "Rock");
        meteor m = rock.GetComponent<meteor>();
        // A meteor has 30 health, so one laser of damage 2 leaves 28. The bar fills to 28/30, and
        // its colour is lerped from colors[1] to colors[0] by that fraction.
        Do("wait 1", "hit laser Rock");
        Assert.Equal(28f, m.currenthealth);
        Assert.Equal(28f / 30f, m.healthbar.fillAmount, 4);
        Assert.Equal(Color.Lerp(m.colors[1], m.colors[0], 28f / 30f), m.healthbar.color);

        // The rocket's warhead destroys the meteor. The meteor count drops from 15 to 14, and four
        // diamonds land within 1 unit of where it stood.
        Do("press Player ShootRocket", "hit rocketlaser Rock");
        Assert.False(rock.activeSelf);
        Assert.Equal(14, gamemanager.instance.meteorcount);
        GameObject[] diamonds = Active("diamond");
        Assert.Equal(4, diamonds.Length);
        Assert.All(diamonds, d => Assert.InRange(Vector3.Distance(d.transform.position, new Vector3(1, 1, 0)), 0f, 1f));

        Spawn("meteor2", 5, 5, "Boulder");
        player.transform.position = new Vector3(5.5f, 5, 0);
        // Touching the large meteor from 0.5 units away pushes the player out to the length of
        // (1.5, 1.5, 1.5), which is √6.75 ≈ 2.598 units from its centre.
        Do("hit Player Boulder");
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f).magnitude, Vector3.Distance(player.transform.position, new Vector3(5, 5, 0)), 3);
    }

    [Fact]
    public void PickupsGiveDiamondsHealthSpeedDamageAndFuel()
    {
        Ship player = ToRound();
        foreach (string pool in new[] { "diamonds", "healthadd", "speedboost", "damageboost", "fuel" }) Spawn(pool, 2, 0);
        player.currenthealth = 50;
        player.fuel = 10;
        // Each pickup is taken on contact and disabled afterwards. The diamond adds a point to the
        // player, the global count and the player's scoreboard entry. Health goes from 50 to 100,
        // speed from 5 to 10 with the normal thrust effect hidden, and damage from 2 to 4. Fuel
        // rises from 10 to just under 30, the shortfall being one frame's burn.
        Do("hit Player diamond", "hit Player healthadd", "hit Player speedboost", "hit Player damageboost", "hit Player fuel");
        Assert.Equal(1, player.points);
        Assert.Equal(1, gamemanager.diamondscollected);
        Assert.Equal(1, gamemanager.playersdictionary["Ace"]);
        Assert.Equal(100f, player.currenthealth);
        Assert.True(player.boosted);
        Assert.Equal(10f, player.GetComponent<movement>().movementSpeed);
        Assert.False(player.thrust1.gameObject.activeSelf);
        Assert.Equal(4f, player.damage);
        Assert.InRange(player.fuel, 29.9f, 30f);
        Assert.Empty(Active("diamond").Concat(Active("healthadd")).Concat(Active("speedboost")).Concat(Active("damageboost")).Concat(Active("fuel")));
    }

    [Fact]
    public void BoostsAreGivenBackAfterTheirTimeAndDamageDoesNotStack()
    {
        Ship player = ToRound();
        Spawn("speedboost", 2, 0);
        Spawn("damageboost", 2, 0);
        Spawn("damageboost", 3, 0);
        // A second damage boost taken while the first is active leaves damage at 4, not 8.
        Do("hit Player speedboost", "hit Player damageboost", "hit Player damageboost");
        Assert.Equal(4f, player.damage);
        // Speed and the thrust effects are back to normal by 6 s, while damage stays doubled until
        // somewhere between 6 and 7 s.
        Do("wait 6");
        Assert.Equal(5f, player.GetComponent<movement>().movementSpeed);
        Assert.False(player.boosted);
        Assert.True(player.thrust1.gameObject.activeSelf);
        Assert.False(player.thrustboosted.gameObject.activeSelf);
        Assert.Equal(4f, player.damage);
        Do("wait 1");
        Assert.Equal(2f, player.damage);
        Assert.False(player.DoubleDamage);
    }

    [Fact]
    public void LasersKillEnemiesThatRespawnAfterFiveSecondsAndEnemiesReaim()
    {
        Ship player = ToRound();
        Ship first = Active("enemy")[0].GetComponent<Ship>(), second = Active("enemy")[1].GetComponent<Ship>();
        // Enemies start with 10 health. The player's health stays at 100 after this hit, and a
        // shielded enemy takes no damage, while an unshielded one loses 2.
        Do("wait 1.05", "hit laser Player");
        Assert.Equal(100f, player.currenthealth);
        first.shield = true;
        Do("hit laser " + first.name);
        Assert.Equal(10f, first.currenthealth);
        first.shield = false;
        Do("wait 0.5", "hit laser " + first.name);
        Assert.Equal(8f, first.currenthealth);

        foreach (GameObject e in Active("enemy")) e.GetComponent<enemy>().target = e == second.gameObject ? player.transform : second.transform;
        // Each enemy is first pointed at another ship. The rocket kill then disables the first
        // enemy, counts a kill for Ace and a death for the enemy, resets its health to 10, and
        // writes the kill line.
        Do("press Player ShootRocket", "hit rocketlaser " + first.name);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(1, player.kills);
        Assert.Equal(1, first.deaths);
        Assert.Equal(10f, first.currenthealth);
        Assert.Equal("Ace killed " + first.name, Text("FirstKillText"));
        // After the kill, each enemy's target equals what SetTarget returns, so they have all
        // re-aimed. The dead ship keeps its scoreboard entry.
        Assert.All(Active("enemy"), e => Assert.Same(e.GetComponent<enemy>().SetTarget(), e.GetComponent<enemy>().target));
        Assert.True(gamemanager.playersdictionary.ContainsKey(first.name));

        // A second kill fills the second kill line and keeps the first.
        Do("wait 1", "press Player ShootRocket", "hit rocketlaser " + second.name);
        Assert.Equal("Ace killed " + second.name, Text("SecondKillText"));
        Assert.Equal("Ace killed " + first.name, Text("FirstKillText"));
        // At 4.8 s after its death the first enemy is still down, and at 5 s it is back, starting
        // again from waypoint 0.
        Do("wait 3.8");
        Assert.False(first.gameObject.activeSelf);
        Do("wait 0.2");
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(0, first.GetComponent<enemy>().CurrentWayPointID);
    }

    [Fact]
    public void PlayerRespawnsAfterTheCountdown()
    {
        Ship player = ToRound();
        Do("wait 1.05");
        GameObject shot = Active("laser").First(l => l.GetComponent<laser>().LaserOwner != "Ace");
        shot.name = "Shot";
        // With one health point left, a single enemy shot kills the player.
        player.currenthealth = 1;
        Do("hit Shot Player", "wait 1");
        Assert.False(player.gameObject.activeSelf);
        // One second after death the countdown reads 4. The player is back at 5 s, and the
        // countdown text is gone.
        Assert.Equal("Respawning in 4", Text("RespawnText"));
        Assert.Equal(1, player.deaths);
        Do("wait 4");
        Assert.True(player.gameObject.activeSelf);
        Assert.Null(GameObject.Find("RespawnText"));
    }

    [Fact]
    public void RunningOutOfFuelWarnsThenEndsTheRoundWithRanksAndRewards()
    {
        PlayerPrefs.SetInt("basicship", 5);
        PlayerPrefs.SetInt("money", 7);
        Ship player = ToRound();
        Spawn("diamonds", 1, 0);
        Do("hit Player diamond");
        // With 5.5 fuel there is no warning at 0.1 s and there is one by 0.6 s. By 5.6 s the round
        // has ended: the player is disabled, the warning is hidden, and the end screen shows the
        // places.
        player.fuel = 5.5f;
        Do("wait 0.1");
        Assert.Null(GameObject.Find("LowFuel"));
        Do("wait 0.5");
        Assert.NotNull(GameObject.Find("LowFuel"));
        Do("wait 5");
        Assert.True(gamemanager.end);
        Assert.False(player.gameObject.activeSelf);
        Assert.Null(GameObject.Find("LowFuel"));
        Assert.Equal("You finished #1", Text("Place"));
        Assert.Equal("you collected 1 diamonds", Text("Diamonds"));
        Assert.StartsWith("#7 ", Text("7th"));
        // One collected diamond raises money from 7 to 8, and the round grants 10 experience.
        Assert.Equal(8, PlayerPrefs.GetInt("money"));
        Assert.Equal(10f, PlayerPrefs.GetFloat("playerexperience"));
        var stats = FirebaseAnalytics.Events.Last();
        Assert.Equal("end_game_stats", stats.name);
        // The last analytics event is end_game_stats. Its parameters are compared in order, with
        // play_duration left out.
        Assert.Equal(new object[] { 1L, 5L, "basicship", 0L, 0L }, stats.parameters.Where(p => p.Name != "play_duration").Select(p => p.Value));
    }

    [Fact]
    public void LevelBarFillsAfterTheEndAndCarriesExperienceOver()
    {
        PlayerPrefs.SetFloat("playerexperience", 45);
        PlayerPrefs.SetInt("basicship", 5);
        Ship player = ToRound();
        // Starting from 45 experience, the bar first shows 0.9, which fits a 50-point level. The
        // round's 10 points then give 55, so the level rises to 1 and 5 carries over, which shows
        // as about 0.1 on the bar.
        player.fuel = 0.01f;
        Do("wait 0.3");
        Assert.Equal(0.9f, Find<UnityEngine.UI.Slider>("LevelSlider").value, 3);
        Do("wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("playerlevel"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("playerexperience"), 3);
        Assert.Equal("1", Text("CurrentLevel"));
        Assert.Equal("2", Text("NextLevel"));
        Assert.InRange(Find<UnityEngine.UI.Slider>("LevelSlider").value, 0.08f, 0.1f);
    }

    [Fact]
    public void EndScreenButtonsRestartGoToMenuUpgradeAndShowTheLeaderboard()
    {
        ToRound();
        // Upgrading from the end screen with no money leaves -50.
        Do("press maincanvas UpgradeShip");
        Assert.Equal(1, PlayerPrefs.GetInt("basicship"));
        Assert.Equal(-50, PlayerPrefs.GetInt("money"));

        // Showing the leaderboard only logs through Console, so the test captures Console.Out and
        // restores it in finally, keeping later output intact if the press fails.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        try { Do("press maincanvas ShowLB"); } finally { System.Console.SetOut(console); }
        Assert.Contains("no signed-in user", log.ToString());

        gamemanager round = gamemanager.instance;
        // A restart still has the old gamemanager at 0.9 s and a new one by 1.1 s, and the new
        // round counts as the second game played.
        Do("press maincanvas restart", "wait 0.9");
        Assert.Same(round, gamemanager.instance);
        Do("wait 0.2");
        Assert.NotSame(round, gamemanager.instance);
        Assert.Equal(2, PlayerPrefs.GetInt("games_played"));
        Do("press maincanvas GoToMenu", "wait 1.1");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnemiesFlyTheirWaypointsInALoop()
    {
        ToRound();
        enemy ai = Active("enemy")[0].GetComponent<enemy>();
        // The first enemy is heading for waypoint 1 and closes about 3 units in one second.
        Assert.Equal(1, ai.CurrentWayPointID);
        float before = Vector3.Distance(ai.transform.position, ai.waypoints[1].position);
        Do("wait 1");
        Assert.Equal(before - 3f, Vector3.Distance(ai.transform.position, ai.waypoints[1].position), 1);
        int[] seen = new int[3];
        // The loop advances one frame at a time, for at most 1800 frames (30 s), until waypoint 0
        // is seen. Seeing 2 and then 0 shows that the route wraps around. Indexing seen by the ID
        // requires the ID to stay between 0 and 2.
        for (int frame = 0; frame < 1800 && seen[0] == 0; frame++)
        {
            Host.Wait(1 / 60f);
            seen[ai.CurrentWayPointID]++;
        }
        Assert.True(seen[2] > 0 && seen[0] > 0);
    }

    [Fact]
    public void SpawnRotatorMakesARotatorThatTurnsWhenCalled()
    {
        ToRound();
        GameObject rotator = gamemanager.instance.SpawnRotator(new Vector3(3, 4, 0));
        Assert.True(rotator.activeInHierarchy);
        Assert.Equal(new Vector3(3, 4, 0), rotator.transform.position);
        rotator.GetComponent<RotateAround>().rotate();
        // One rotate() call turns the rotator by one 1/60-second frame at 100 degrees per second,
        // backwards, so the angle reads 360 − 1.67.
        Assert.Equal(360f - 100f / 60f, rotator.transform.rotation.zAngle, 2);
    }

    [Fact]
    public void PoolHandsBackItsOldestObject()
    {
        ToRound();
        // The third spawn from the fuel pool returns the first object, moved to the new position,
        // so the pool reuses its objects oldest first.
        GameObject first = Spawn("fuel", 1, 0);
        Spawn("fuel", 2, 0);
        Assert.Same(first, Spawn("fuel", 3, 0));
        Assert.Equal(new Vector3(3, 0, 0), first.transform.position);
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Spawn("nothing", 0, 0));
    }
}
