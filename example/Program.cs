/*
 * Stages run one after another on a single clock, Time.time, which the Loop calls advance between
 * them. GameLogic is built before any ball, so GameLogic.instance, set by its Awake, is ready for
 * the landing report. The local score is shared by the ball callbacks and then handed to the end
 * screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The host's part of one short round: it builds the scenes, steps the frames, delivers the collisions,
// mouse-over and animation events that Unity would, and prints what the scripts report.
Scene.Camera();
Scene.GameLogic();

var splash = Scene.SplashScreen();
// Find splits the path on '/' and matches one child name per level, so this reaches the Text two
// levels below the splash root.
var hint = splash.transform.Find("SplashScreenCanvas/HintText").GetComponent<Text>();
splash.onAnimationEnd = () => Console.WriteLine("splash: ended at " + Time.time.ToString("0.0") + " s");
for (int i = 0; i < 5; i++)
{
    // Run(1.5f) steps 75 frames of 0.02 s, so the five reports sample the hint alpha at 1.5, 3.0,
    // 4.5, 6.0 and 7.5 s after the loop starts.
    Loop.Run(1.5f);
    Console.WriteLine("splash: hint alpha " + hint.color.a.ToString("0.0"));
}

var open = Scene.OpenScreen();
// Index 0 is the tutorial circle's renderer: the search visits the root's components first, then
// each child in creation order, and only TutorialCircle has a SpriteRenderer.
var tutorial = open.GetComponentsInChildren<SpriteRenderer>()[0];
open.onBuyRemoveAds = () => Console.WriteLine("open: no-ads press forwarded");
open.onFadeoutEnd = () => Console.WriteLine("open: faded out, tutorial alpha " + tutorial.color.a);
open.PlayFadeIn();
Loop.Run(3.5f);
Console.WriteLine("open: fading in " + open.fadeoutAnimation.IsPlaying("OpenScreenFadeIn.prefab") + ", tutorial pulse alpha " + tutorial.color.a.ToString("0.0"));
open.OnButton_NoAds();
open.PlayFadeOut();
Loop.Run(0.3f);
// Unity would raise this when the fade-out clip ends; here it goes by hand to every component of
// the open screen.
open.gameObject.SendMessage("OnAnimationEnd");

var game = Scene.GameScreen();
int score = 0;
var balls = new Ball[3];
for (int i = 0; i < 3; i++)
{
    balls[i] = Scene.Ball(i, new Vector3(i - 1, 4, 0));
    balls[i].OnBallHovered = ball => Console.WriteLine("ball " + ball.BallId + ": hovered");
    // The lambda captures the shared local rather than a copy, so the callbacks report 10, 20 and
    // 30 in the order the balls are destroyed.
    balls[i].onDestroyed = () => game.UpdateScore(score += 10);
}
Loop.Step(0.02f);
for (int i = 0; i < 3; i++)
{
    balls[i].rigidbody.position = new Vector2(i - 1, i * 2 - 3);
    // SendMessage first tries a one-argument OnCollisionEnter2D and calls a parameterless one only
    // when that is missing.
    balls[i].gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
    Console.WriteLine("ball " + i + ": landed, moved " + balls[i].bHaveMoved + ", drop sound " + GameLogic.instance.BallDropSfx.clip.name);
    balls[i].gameObject.SendMessage("OnMouseOver");
    balls[i].Select();
    Console.WriteLine("ball " + i + ": selected, drag sound " + balls[i].dragSfx.isPlaying);
}

var circle = Scene.Circle();
circle.FirstPoint = balls[0].transform.position;
circle.SecondPoint = balls[1].transform.position;
Loop.Step(0.02f);
Console.WriteLine("circle: " + circle.lineRenderers[0].positionCount + " vertices, first at x " + circle.lineRenderers[0].GetPosition(0).x);
circle.Shrink();
Loop.Run(0.5f);
// The overloaded == is true once the circle has been destroyed, so this reports whether that
// happened in the 0.5 s after Shrink.
Console.WriteLine("circle: removed " + (circle == null));

foreach (var ball in balls)
{
    ball.Deselect();
    ball.DestroyBall(0.1f);
}
Loop.Run(0.2f);
foreach (var ball in balls)
{
    Console.WriteLine("ball " + ball.BallId + ": bursting " + (ball.animation.IsPlaying("BallBoomAnimation") || ball.animation.IsPlaying("BallBoomBlackHoleAnimationType1")));
    ball.gameObject.SendMessage("DestroyBallDeactivate");
    ball.gameObject.SendMessage("DestroyBallFinish");
}
game.gameObject.SendMessage("OnScoreChange");
Loop.Step(0.02f);
// FindAll's test uses the overloaded !=, so a destroyed ball counts as gone even though the array
// still holds its reference.
Console.WriteLine("game: score " + game.textScore.text + ", balls left " + Array.FindAll(balls, ball => ball != null).Length);

var end = Scene.EndGameScreen();
end.gameObject.SetActive(false);
end.onRestartGame = () => Console.WriteLine("end: restart raised");
end.ActivateSelf(0.5f);
Loop.Run(0.6f);
end.TweenScore(0, score);
Console.WriteLine("end: fading in " + end.fadeoutAnimation.IsPlaying("EndGameScreenFadeIn") + ", score " + end.textScore.text);
Loop.Run(1f);
Console.WriteLine("end: score " + end.textScore.text);
end.OnOpenHighscore();
end.OnShareGame();
end.OnShareGame();
// No ads in this round: the random draw never falls under the percentage.
end.RandomAdsShowPercentage = -1;
// Integer division puts the pointer on the centre pixel, rounding down when the width or height is
// odd.
Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
end.OnRestartButtonPushed();
end.OnRestartButtonReleased();
Console.WriteLine("end: fading out " + end.fadeoutAnimation.IsPlaying("EndGameScreenFadeOut") + ", button bursting " + end.buttonAnimation.IsPlaying("ButtonBoomAnimation"));
end.buttonAnimation.gameObject.SendMessage("OnAnimationEnd");

Scene.TestMusicGap();
var rotate = Scene.TestRotate();
Loop.Run(2.25f);
Console.WriteLine("rotate: angle " + rotate.transform.rotation.eulerAngles.z.ToString("0"));
