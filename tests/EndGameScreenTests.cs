/*
 * Tests the end-game screen: when its restart area appears, the score tween, restarting by release
 * over the button, ad requests, leaderboard sign-in, sharing and button press feedback. Released
 * puts the mouse at a screen pixel at mid height, pushes and then releases. It reports whether
 * both the fade-out and the button burst started, which the tests take as the sign that a release
 * took effect.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class EndGameScreenTests
{
    /// <summary>
    /// Initialisers run in the order written, so the camera exists before the screen is built.
    /// </summary>
    Camera camera = Scene.Camera();
    EndGameScreen screen = Scene.EndGameScreen();
    int calls;

    bool Released(float screenX)
    {
        // With the 720 by 1280 screen, pixel 360 maps to the camera's own x and pixel 0 to 5 × 720
        // / 1280 = 2.8125 units left of it.
        Input.mousePosition = new Vector3(screenX, Screen.height / 2, 0);
        screen.OnRestartButtonPushed();
        screen.OnRestartButtonReleased();
        return screen.fadeoutAnimation.IsPlaying("EndGameScreenFadeOut") && screen.buttonAnimation.IsPlaying("ButtonBoomAnimation");
    }

    [Fact]
    public void EndScreenAppearsAndCountsScore()
    {
        screen.onScoreChange = () => calls++;
        Loop.Step(0.02f);
        Assert.False(screen.restartButtonArea.gameObject.activeSelf);
        // The restart area is hidden on the first frame and shown within the first second.
        Loop.Run(1f);
        Assert.True(screen.restartButtonArea.gameObject.activeSelf);
        // Going from 40 to 100, the text still reads 40 at 0.5 s and 100 by 0.8 s.
        screen.TweenScore(40, 100);
        Loop.Run(0.5f);
        Assert.Equal("40", screen.textScore.text);
        Loop.Run(0.3f);
        Assert.Equal("100", screen.textScore.text);
        screen.OnScoreChange();
        Assert.Equal(1, calls);
        // The circle's alpha is near 0.5 about 2.7 s in and near 0.3 a second later.
        Loop.Run(0.9f);
        Assert.Equal(0.5f, screen.circle4.color.a, 0.02f);
        Loop.Run(1f);
        Assert.Equal(0.3f, screen.circle4.color.a, 0.02f);
        screen.gameObject.SetActive(false);
        // With a 0.5 s delay the screen is still inactive at 0.45 s, then active and fading in at
        // 0.5 s.
        screen.ActivateSelf(0.5f);
        Loop.Run(0.45f);
        Assert.False(screen.gameObject.activeSelf);
        Loop.Run(0.05f);
        Assert.True(screen.gameObject.activeSelf && screen.fadeoutAnimation.IsPlaying("EndGameScreenFadeIn"));
    }

    [Fact]
    public void ReleaseOverButtonRestarts()
    {
        screen.onRestartGame = () => calls++;
        // With -1 a release over the button restarts; with 100, in the next test, the same release
        // starts no fade-out and raises ad requests.
        screen.RandomAdsShowPercentage = -1;
        // Pixel 0 is off the button, so nothing starts.
        Assert.False(Released(0));
        Assert.True(Released(Screen.width / 2));
        Assert.True(screen.restartSound.isPlaying && !screen.buttonAnimation.GetComponent<CircleCollider2D>().enabled);
        // After the burst ends, a further release adds no restart: calls stays 1 and the button
        // has left its parent.
        screen.buttonAnimation.gameObject.SendMessage("OnAnimationEnd");
        Released(Screen.width / 2);
        Assert.True(calls == 1 && screen.buttonAnimation.transform.parent == null);
    }

    [Fact]
    public void ReleaseRaisesAdsRequestsOrForcedFadeOut()
    {
        screen.onWatchAdsAfterGameOverRequest = () => calls++;
        screen.onWatchAdsRequest = () => calls += 10;
        screen.RandomAdsShowPercentage = 100;
        Assert.False(Released(Screen.width / 2));
        screen.isContinueLeft = true;
        Released(Screen.width / 2);
        // 11 is one +1 and one +10, so each ad request was raised once over the two releases.
        Assert.Equal(11, calls);
        // Forcing the fade-out lets the next release take effect despite the ad setting.
        screen.ForceFadeOut();
        Assert.True(Released(Screen.width / 2) && !screen.buttonAnimation.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void LeaderboardSignsInOnce()
    {
        // The first open signs the local user in and then shows the leaderboard. The second only
        // shows it, as the user stays signed in.
        Assert.Matches("signed in\n.*leaderboard shown\n$", ScreenTests.Log(screen.OnOpenHighscore));
        Assert.Matches("^Social: leaderboard shown\n$", ScreenTests.Log(screen.OnOpenHighscore));
    }

    [Fact]
    public void ShareReplacesScreenshot()
    {
        var path = Application.persistentDataPath + "/screenshot.png";
        // The old file's text must be replaced, and the log must name the path with the file
        // present.
        File.WriteAllText(path, "last round");
        var log = ScreenTests.Log(screen.OnShareGame);
        Assert.NotEqual("last round", File.ReadAllText(path));
        Assert.Matches("Can you beat my score\\?.* with " + path + " \\(file exists\\)", log);
    }

    [Fact]
    public void ButtonsForwardAndGiveFeedback()
    {
        screen.onOpenCredits = screen.onHomebuttonClicked = () => calls++;
        screen.OnOpenCredits();
        screen.HomeButton();
        Assert.Equal(2, calls);
        var press = new BaseEventData { selectedObject = screen.shareButton.gameObject };
        screen.OnButtonPressDown(press);
        // Exactly one sound object named _PlaySoundClip is made for the press, and it is playing.
        var sounds = System.Array.FindAll((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)), source => source.name == "_PlaySoundClip");
        Assert.True(sounds.Length == 1 && sounds[0].isPlaying);
        Loop.Run(0.26f);
        // The pressed button grows to 1.2 by 0.26 s and returns to 1 within 0.2 s of release; the
        // sound object is removed later.
        Assert.Equal(1.2f, screen.shareButton.localScale.x, 0.001f);
        screen.OnButtonPressUp(press);
        Loop.Run(0.2f);
        Assert.Equal(1, screen.shareButton.localScale.x, 0.001f);
        Loop.Run(1.6f);
        Assert.True(sounds[0] == null);
    }
}
