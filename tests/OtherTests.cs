/*
 * Covers the first-time hand-off from the Tutorial to the round, the floating joystick in its demo
 * scene, and the Facebook example screens. Results are read from scene objects, from the lines of
 * the last GUILayout pass, and from the app events the FB class records.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OtherTests : Play
{
    [Fact]
    public void TutorialLeadsOnToTheRoundOnceBothMeteorsAreDestroyed()
    {
        // A first start opens the Tutorial. Meteors take 30 health, as the round tests show, so
        // raising the ship's damage to 30 lets a single laser hit destroy each of the two meteors.
        Do("type Ace", "press MenuManager OnButtonStart", "wait 2.1");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Find<Ship>("Ace").damage = 30;
        Do("wait 1.5", "hit laser Meteor1", "hit laser Meteor2");
        // Each destroyed meteor drops four diamonds, so two meteors leave eight.
        Assert.Equal(8, Active("diamond").Length);
        // The round opens between 1.9 and 2.2 seconds after the second meteor is destroyed.
        Do("wait 1.9");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Do("wait 0.3");
        Assert.Equal("spaceio", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FloatingJoystickMovesTheDemoPlayers()
    {
        Do("scene JoystickDemo", "wait 0.1");
        FloatingJoystick stick = Object.FindObjectsOfType<FloatingJoystick>()[0];
        Assert.False(stick.background.gameObject.activeSelf);
        // The stick's background stays hidden until a touch, then appears at the touch point.
        // Dragging 50 pixels right reads as Horizontal 0.5, and the handle sits at the drag
        // offset.
        Do("touch 100 100", "drag 150 100");
        Assert.True(stick.background.gameObject.activeSelf);
        Assert.Equal(new Vector3(100, 100, 0), stick.background.position);
        Assert.Equal(0.5f, stick.Horizontal);
        Assert.Equal(new Vector2(50, 0), stick.handle.anchoredPosition);
        Transform flat = GameObject.Find("Player2D").transform, solid = GameObject.Find("Player3D").transform;
        Vector3 flatStart = flat.position, solidStart = solid.position;
        // At that input both demo players move about 4 units right in one second, and the 3D
        // player turns to face +x.
        Do("wait 1");
        Assert.Equal(4f, flat.position.x - flatStart.x, 1);
        Assert.Equal(4f, solid.position.x - solidStart.x, 1);
        Assert.Equal(new Vector3(1, 0, 0), solid.rotation * Vector3.forward);
        // Lifting the touch hides the stick and zeroes its input.
        Do("lift");
        Assert.False(stick.background.gameObject.activeSelf);
        Assert.Equal(0f, stick.Horizontal);
    }

    [Fact]
    public void FacebookScreensShowEachRequestsResultAndLogTheAppEvent()
    {
        Do("scene FacebookExamples", "wait 0.1");
        // Each click is applied in the next GUI pass. With no app or login present, each request
        // shows its own error line.
        Do("click Refresh Access Token");
        Assert.Contains("Error: RefreshCurrentAccessToken: no Facebook app or login on this machine", GUILayout.Shown);
        Do("click Log FB App Event");
        // Logging an app event appends it to FB.AppEvents, and the screen confirms it.
        Assert.Equal("fb_mobile_achievement_unlocked", FB.AppEvents[FB.AppEvents.Count - 1].logEvent);
        Assert.Contains("Logged FB.AppEvent", GUILayout.Shown);
        Assert.Contains("You may see results showing up at https://www.facebook.com/analytics/no-app", GUILayout.Shown);
        Do("click Get App Link");
        Assert.Contains("Error: GetAppLink: no Facebook app or login on this machine", GUILayout.Shown);
        Do("click Fetch Deferred App Link");
        Assert.Contains("Error: FetchDeferredAppLinkData: no Facebook app or login on this machine", GUILayout.Shown);
    }

    [Fact]
    public void DeferredAppLinkButtonOnlyOnAPhone()
    {
        // When the host is not posing as a phone, Get App Link is still drawn but the
        // deferred-link button is not.
        Application.isMobilePlatform = false;
        Do("scene FacebookExamples", "wait 0.1");
        Assert.Contains("[Get App Link]", GUILayout.Shown);
        Assert.DoesNotContain("[Fetch Deferred App Link]", GUILayout.Shown);
    }
}
