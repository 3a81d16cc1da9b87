/*
 * Drives the menu scene through the host's typed commands and checks what the menu scripts leave
 * in PlayerPrefs and on screen: starting a game, the balance and level labels, the ship and colour
 * shops, the shop scroll and the spinning menu ship. PlayerPrefs values set inside a test are read
 * by the menu during the next wait, which is why most steps set a value and then run "wait 0.1"
 * before pressing or asserting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartSavesTheNameAndOpensTheTutorialOnceThenTheRound()
    {
        // An empty typed name still starts the game. At 1.9 seconds the menu is still active with
        // the gate trigger fired, and at 2.1 seconds the Tutorial is active, so the scene switch
        // happens between those two times.
        Do("type ", "press MenuManager OnButtonStart", "wait 1.9");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal("gate", Find<Animator>("MenuManager").lastTrigger);
        Do("wait 0.2");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        // With nothing typed, the saved name is Player25489, and the Tutorial holds an object
        // carrying that name.
        Assert.Equal("Player25489", PlayerPrefs.GetString("playername"));
        Assert.NotNull(GameObject.Find("Player25489"));

        // A second start goes to the round scene spaceio instead of the Tutorial, and the typed
        // name replaces the saved one.
        Do("scene Menu", "wait 0.1", "type Ace", "press MenuManager OnButtonStart", "wait 2.1");
        Assert.Equal("spaceio", SceneManager.GetActiveScene().name);
        Assert.Equal("Ace", PlayerPrefs.GetString("playername"));
    }

    [Fact]
    public void MenuShowsBalanceAndLevel()
    {
        // Values set before the wait show up after it: the balance as a bare number and the level
        // with an LVL prefix.
        PlayerPrefs.SetInt("money", 120);
        PlayerPrefs.SetInt("playerlevel", 3);
        Do("wait 0.1");
        Assert.Equal("120", Text("Balance"));
        Assert.Equal("LVL3", Text("Level"));
    }

    [Fact]
    public void ShipShopBuysEquipsAndUpgrades()
    {
        // On a fresh start the basic ship is equipped with status 2. Later, equipping the tank
        // ship drops the basic ship to 1, so 2 marks the equipped ship and 1 an owned one. The
        // tank ship's price text shows the level it needs.
        Do("wait 0.1");
        Assert.Equal("basicship", PlayerPrefs.GetString("shipclass"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("basicshipStatus"));
        Assert.Equal("equipped", Text("EquipText"));
        Assert.Equal("LVL2", Find<shop>("tankship").pricetext.text);

        PlayerPrefs.SetInt("playerlevel", 2);
        // One addmoney press gives 100, as the next test shows, so two give 200. Buying the tank
        // ship costs 150 and one upgrade costs 50, which leaves 200 − 150 − 50 = 0.
        Do("press tankship addmoney", "press tankship addmoney", "wait 0.1");
        Assert.Equal("150", Find<shop>("tankship").pricetext.text);
        Do("press tankship onbuy", "press tankship equip", "wait 0.1", "press tankship UpgradeShip", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal("tankship", PlayerPrefs.GetString("shipclass"));
        Assert.Equal(1, PlayerPrefs.GetInt("tankship"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("basicshipStatus"));
        shop tank = Find<shop>("tankship");
        // After one upgrade the tank ship shows 201 health on a slider scaled to 300, so the value
        // is 0.67, and its level reads 1.
        Assert.Equal("201", tank.HealthText.text);
        Assert.Equal(201 / 300f, tank.healthslider.value, 3);
        Assert.Equal("LVL1", tank.level.text);
    }

    [Fact]
    public void ShipShopRefusesWithoutMoneyOrLevel()
    {
        PlayerPrefs.SetInt("playerlevel", 2);
        // Money of 100 is short of the tank ship's 150, so the buy is refused and its status stays
        // 0.
        Do("press basicship addmoney", "press tankship onbuy", "wait 0.1");
        Assert.Equal(0f, PlayerPrefs.GetFloat("tankshipStatus"));
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
        // Even with 300 coins, level 2 cannot buy the fast ship, whose price text keeps showing
        // LVL4.
        PlayerPrefs.SetInt("money", 300);
        Do("wait 0.1", "press fastship onbuy", "wait 0.1");
        Assert.Equal(0f, PlayerPrefs.GetFloat("fastshipStatus"));
        Assert.Equal("LVL4", Find<shop>("fastship").pricetext.text);

        // An upgrade costs 50, so at 49 the basic ship's level stays 0. Equipping a ship that is
        // not owned leaves the basic ship equipped.
        PlayerPrefs.SetInt("money", 49);
        Do("wait 0.1", "press basicship UpgradeShip");
        Assert.Equal(0, PlayerPrefs.GetInt("basicship"));
        Do("press fastship equip");
        Assert.Equal("basicship", PlayerPrefs.GetString("shipclass"));
    }

    [Fact]
    public void ColourShopBuysForTwentyAndTheHolderOutlivesTheMenu()
    {
        // Red starts owned and equipped (2), and it sets _Color on the menu ship's material.
        Do("wait 0.1");
        color holder = Find<color>("Color");
        Assert.Equal(2, PlayerPrefs.GetInt("red"));
        Assert.Equal(new Color(1, 0, 0), Find<MenuScript>("MenuManager").shipcolor.GetColor("_Color"));

        // A colour costs 20. At 19 the blue buy is refused. At 20 blue is bought and equipped, all
        // the money is spent, and red drops to owned (1).
        PlayerPrefs.SetInt("money", 19);
        Do("wait 0.1", "press blue onbuy");
        Assert.Equal(0, PlayerPrefs.GetInt("blue"));

        PlayerPrefs.SetInt("money", 20);
        Do("wait 0.1", "press blue onbuy", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("red"));
        Assert.Equal(new Color(0, 0, 1), Find<MenuScript>("MenuManager").shipcolor.GetColor("_Color"));
        Assert.Equal(new Color(0, 0, 1), holder.PlayerColor);

        // After re-equipping red and reloading the menu, exactly one color component exists, and
        // it is the same instance as before. The holder therefore survives the scene load, no
        // duplicate is left, and it keeps the red that was chosen.
        Do("press red onequip", "wait 0.1", "scene Menu", "wait 0.1");
        Assert.Single(Object.FindObjectsOfType<color>());
        Assert.Same(holder, Find<color>("Color"));
        Assert.Equal(1f, holder.PlayerColor.r);
    }

    [Fact]
    public void ShopScrollsWithinItsRangeAndTheMenuShipSpins()
    {
        // Three presses right leave the target at 0.76, and one press left brings the bar to about
        // 0.38. A second of easing brings the bar to within 0.02 of the target.
        Do("press ShopScroll moveright", "press ShopScroll moveright", "press ShopScroll moveright", "wait 1");
        Assert.Equal(0.76f, Find<moveshop>("ShopScroll").neededvalue, 3);
        Assert.InRange(Find<UnityEngine.UI.Scrollbar>("Scrollbar").value, 0.74f, 0.78f);
        Do("press ShopScroll moveleft", "wait 1");
        Assert.InRange(Find<UnityEngine.UI.Scrollbar>("Scrollbar").value, 0.36f, 0.40f);

        // One second is 60 frames of 1/60 s. A gain of about 6 degrees means the menu ship turns
        // about 0.1 degree per frame.
        float before = GameObject.Find("MenuShip").transform.rotation.zAngle;
        Do("wait 1");
        Assert.Equal(6f, GameObject.Find("MenuShip").transform.rotation.zAngle - before, 1);
    }
}
