/*
 * Tests the splash, opening, tutorial and in-game screens, the music transition table and two test
 * scripts, with Log capturing what an action writes to the console. Parallel runs are turned off
 * for the assembly because tests swap Console.Out and share static state such as
 * Input.mousePosition.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScreenTests
{
    internal static string Log(Action action)
    {
        // Swaps the process-wide console writer for a StringWriter during the action and puts the
        // old one back after it.
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        action();
        Console.SetOut(console);
        return log.ToString();
    }

    [Fact]
    public void SplashHintFadesInThenOutAndEndsOnce()
    {
        var splash = Scene.SplashScreen();
        var text = splash.transform.Find("SplashScreenCanvas/HintText").GetComponent<Text>();
        var circle = splash.transform.Find("SplashScreenCanvas/Circle").GetComponent<Image>();
        int ends = 0;
        splash.onAnimationEnd = () => ends++;
        Loop.Step(0.02f);
        // Counted from the start, the circle's alpha is 0.64 at about 0.92 s with the hint unseen.
        // The hint is full at 4.42 s, everything has faded at 6.42 s, and the end callback has run
        // once by 9.42 s.
        Loop.Run(0.9f);
        Assert.Equal(0.64f, circle.color.a, 0.01f);
        Assert.Equal(0, text.color.a);
        Loop.Run(3.5f);
        Assert.Equal(1, text.color.a);
        Loop.Run(2f);
        Assert.Equal(0, text.color.a + circle.color.a + ends, 0.001f);
        Loop.Run(3f);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void OpenScreenFadesAndForwardsButtons()
    {
        var open = Scene.OpenScreen();
        var tutorial = open.GetComponentsInChildren<SpriteRenderer>()[0];
        open.PlayFadeIn();
        Assert.True(open.fadeoutAnimation.IsPlaying("OpenScreenFadeIn.prefab"));
        // Calling these with no handlers set must not throw.
        open.OnButton_NoAds();
        open.OnButton_RestorePurchase();
        int calls = 0;
        // One counter serves all three callbacks, so 3 is the two buttons plus the fade-out end.
        open.onFadeoutEnd = open.onBuyRemoveAds = open.OnRestorePurchase = () => calls++;
        open.OnButton_NoAds();
        open.OnButton_RestorePurchase();
        Loop.Run(2f);
        open.PlayFadeOut();
        Loop.Run(0.3f);
        Assert.True(open.fadeoutAnimation.IsPlaying("OpenScreenFadeOut.prefab"));
        Assert.Equal(0, tutorial.color.a, 0.001f);
        open.gameObject.SendMessage("OnAnimationEnd");
        Assert.Equal(3, calls);
    }

    [Fact]
    public void TutorialPulsesUntilFaded()
    {
        var open = Scene.OpenScreen();
        var circle = open.GetComponentsInChildren<SpriteRenderer>()[0];
        var text = open.GetComponentsInChildren<Text>()[0];
        Loop.Step(0.02f);
        Loop.Run(1.5f);
        Assert.Equal(1, circle.color.a, 0.001f);
        Loop.Run(2f);
        // The circle is full at about 1.5 s, the two alphas sum to 0.2 two seconds later, and the
        // circle is full again after two more.
        Assert.Equal(0.2f, circle.color.a + text.color.a, 0.01f);
        Loop.Run(2f);
        Assert.Equal(1, circle.color.a, 0.01f);
        // After Fade both alphas reach 0 within a second.
        open.GetComponentsInChildren<TutorialCircle>()[0].Fade();
        open.GetComponentsInChildren<TutorialText>()[0].Fade();
        Loop.Run(1f);
        Assert.Equal(0, circle.color.a + text.color.a, 0.001f);
    }

    [Fact]
    public void GameScreenPlaysOncePerScoreChange()
    {
        var game = Scene.GameScreen();
        game.UpdateScore(10);
        Assert.True(game.textScore.gameObject.activeSelf && game.animation.IsPlaying("GameScreenScoreChange"));
        // Adding Again as the default clip shows which later update starts it: the second update
        // does not, but after OnScoreChange writes 20 the third does.
        game.animation.AddClip(game.animation.clip = new AnimationClip { name = "Again" }, "Again");
        game.UpdateScore(20);
        Assert.False(game.animation.IsPlaying("Again"));
        game.gameObject.SendMessage("OnScoreChange");
        Assert.Equal("20", game.textScore.text);
        game.UpdateScore(30);
        Assert.True(game.animation.IsPlaying("Again"));
    }

    [Fact]
    public void MusicTableCyclesFromDBackToB()
    {
        var node = MusicTable.Nodes[0];
        var visited = "";
        for (int i = 0; i < 7; i++)
        {
            // Following transitionName seven times from the first node visits indices 1 to 6 and
            // then 2 again.
            node = MusicTable.Nodes.Find(next => next.name == node.transitionName);
            visited += node.index;
        }
        Assert.Equal("1234562", visited);
    }

    [Fact]
    public void TestMusicGapReplaysWheneverNothingPlays()
    {
        Scene.TestMusicGap();
        // Four pieces means "play once" was logged three times in 1.5 s.
        Assert.Equal(4, Log(() => Loop.Run(1.5f)).Split("play once").Length);
    }

    [Fact]
    public void TestRotateFollowsCurve()
    {
        var test = Scene.TestRotate();
        // A single 0.75 s step should turn it to 90 degrees about z.
        Loop.Step(0.75f);
        Assert.Equal(90, test.transform.rotation.eulerAngles.z, 0.01f);
    }
}
