/*
 * Make names a new object and sets its parent before adding anything. It then adds the components
 * in order, so each MonoBehaviour wakes the moment it is added if the object is active. Most
 * factories therefore add the script last, after the children its Awake may look for, and assign
 * the remaining fields only afterwards; Circle is the exception, added before its rings.
 * GameScreen and EndGameScreen go through Bound instead, so their [Component] fields are filled
 * before Awake.
 */
using System;
using System.Reflection;
using UnityDissolve;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the objects each script's scene would hold, with the child names its
/// code looks up and the references the editor would set. Art and sound are blank placeholders.
/// </summary>
public static class Scene
{
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// The first name also becomes the default clip, and each name serves as both the clip's name
    /// and its key; for example, Clips(go, "A", "B") makes A the default.
    /// </summary>
    static Animation Clips(GameObject go, params string[] names)
    {
        var animation = go.AddComponent<Animation>();
        foreach (var name in names)
        {
            var clip = new AnimationClip { name = name };
            animation.AddClip(clip, name);
            if (animation.clip == null)
                animation.clip = clip;
        }
        return animation;
    }

    static AudioClip Sound(string name)
    {
        // 22050 samples at 44100 Hz on one channel gives a half-second clip that is not streamed.
        return AudioClip.Create(name, 22050, 1, 44100, false);
    }

    // [DissolveInEditor] scripts are bound before they wake, as the saved scene would have them.
    static T Bound<T>(GameObject go) where T : MonoBehaviour
    {
        // AddComponent skips Awake while the object is inactive, so Dissolve fills the fields
        // first and SetActive(true) then runs Awake with them already set.
        go.SetActive(false);
        var script = go.AddComponent<T>();
        DissolveEx.Dissolve(script);
        go.SetActive(true);
        return script;
    }

    public static Camera Camera()
    {
        var go = Make("Main Camera", null, typeof(Camera));
        go.tag = "MainCamera";
        return go.GetComponent<Camera>();
    }

    public static GameLogic GameLogic()
    {
        // Awake sets GameLogic.instance inside this AddComponent, so calling this builder again
        // would point instance at the newer object.
        var logic = Make("GameLogic", null, typeof(AudioSource)).AddComponent<GameLogic>();
        logic.BallDropSfx = logic.GetComponent<AudioSource>();
        logic.BallDropSoundLow = Sound("BallDropLow");
        logic.BallDropSoundHigh = Sound("BallDropHigh");
        for (int i = 0; i < 3; i++)
        {
            // Each description gets blank sprites and its own clips named by index, for example
            // BallDrag0 and BallMatch0 for the first.
            logic.BallDescriptions.Add(new BallDescription
            {
                BallSprite = new Sprite(), GlowedBallSprite = new Sprite(), BallTailSprite = new Sprite(),
                BallTailAnchorSprite = new Sprite(), BallBoomSprite = new Sprite(), BallBigBoomSprite = new Sprite(),
                BallDragSound = Sound("BallDrag" + i), BallMatchSound = Sound("BallMatch" + i)
            });
        }
        return logic;
    }

    public static Ball Ball(int id, Vector3 position)
    {
        var go = Make("Ball", null, typeof(Rigidbody2D), typeof(CircleCollider2D));
        go.transform.position = position;
        Clips(go, "BallBoomAnimation", "BallBoomBlackHoleAnimationType1");
        // All child objects exist before Ball is added below, so its Awake can find them by name.
        foreach (var child in new[] { "Ball", "Tail", "TailAnchor", "Boom", "Boom2", "BallFade" })
            Make(child, go.transform, typeof(SpriteRenderer));
        Make("DragSfx", go.transform, typeof(AudioSource));
        Make("MatchSfx", go.transform, typeof(AudioSource));
        var ball = go.AddComponent<Ball>();
        // These two fields are set after Ball's Awake has already run.
        ball.BallId = id;
        ball.DropSpeed = new Vector3(0, -5, 0);
        return ball;
    }

    public static Circle Circle()
    {
        // Circle wakes here, before its three Ring children exist and before the settings below
        // are assigned.
        var circle = Make("Circle", null).AddComponent<Circle>();
        for (int i = 0; i < 3; i++)
            Make("Ring" + i, circle.transform, typeof(LineRenderer));
        circle.CircleMaterial = new Material { name = "Circle" };
        circle.MinimalRadius = 0.5f;
        circle.BaseColor = Color.white;
        circle.ThetaScale = 0.1f;
        circle.CircleWidth = 0.1f;
        circle.RadiusDelta = 0.2f;
        circle.ZPosition = -1;
        return circle;
    }

    public static CircleRenderer CircleRenderer(string name = "CircleRenderer", Transform parent = null)
    {
        var go = Make(name, parent, typeof(LineRenderer));
        var renderer = go.AddComponent<CircleRenderer>();
        // This reference is set by hand because this builder does not go through Bound.
        renderer.lineRenderer = go.GetComponent<LineRenderer>();
        renderer.material = new Material { name = "Circle" };
        renderer.radius = 1;
        renderer.width = 0.05f;
        renderer.color = new Color(1, 1, 1, 0.3f);
        renderer.thetaScale = 0.1f;
        return renderer;
    }

    public static SplashScreen SplashScreen()
    {
        var go = Make("SplashScreen", null);
        var canvas = Make("SplashScreenCanvas", go.transform);
        Make("HintText", canvas.transform, typeof(Text));
        Make("Headphone", canvas.transform, typeof(Image));
        Make("Circle", canvas.transform, typeof(Image));
        return go.AddComponent<SplashScreen>();
    }

    public static OpenScreen OpenScreen()
    {
        var go = Make("OpenScreen", null);
        // The .prefab suffix is part of each clip name, and Program asks for the clips by that
        // full string.
        Clips(go, "OpenScreenFadeIn.prefab", "OpenScreenFadeOut.prefab");
        Make("TutorialCircle", go.transform, typeof(SpriteRenderer), typeof(TutorialCircle));
        Make("TutorialText", go.transform, typeof(Text), typeof(TutorialText));
        return go.AddComponent<OpenScreen>();
    }

    public static GameScreen GameScreen()
    {
        var go = Make("GameScreen", null);
        Clips(go, "GameScreenScoreChange");
        Make("TextScore", go.transform, typeof(Text));
        return Bound<GameScreen>(go);
    }

    public static EndGameScreen EndGameScreen()
    {
        var go = Make("EndGameScreen", null);
        Clips(go, "EndGameScreenScore");
        var canvas = Make("EndGameScreenCanvas", go.transform);
        // The fade clips belong to a second Animation on the canvas, separate from the root's
        // score clip.
        Clips(canvas, "EndGameScreenFadeIn", "EndGameScreenFadeOut");
        foreach (var text in new[] { "TextScore", "TextBestScore", "TextNewRecord", "TextContinue", "TextRetry", "TextErrorLoadAds" })
            Make(text, canvas.transform, typeof(Text));
        Make("Glow", canvas.transform, typeof(Image));
        foreach (var button in new[] { "ButtonLeaderboard", "ButtonShare", "ButtonCredits" })
            Make(button, canvas.transform, typeof(AudioSource)).GetComponent<AudioSource>().clip = Sound("Click");
        Make("ButtonRestart", canvas.transform, typeof(Button));
        // The restart control hangs from the root, not the canvas, and has its own collider, a
        // Restart sound and four CircleRenderer children named Circle1 to Circle4.
        var restart = Make("Button", go.transform, typeof(ButtonAnimationEvent), typeof(CircleCollider2D), typeof(AudioSource));
        Clips(restart, "ButtonPressedAnimation", "ButtonReleasedAnimation", "ButtonBoomAnimation", "FadeIn");
        restart.GetComponent<AudioSource>().clip = Sound("Restart");
        for (int i = 1; i <= 4; i++)
            CircleRenderer("Circle" + i, restart.transform);
        // Bound comes last so that every path named by its [Component] fields already exists.
        return Bound<EndGameScreen>(go);
    }

    public static TestMusicGap TestMusicGap()
    {
        var test = Make("TestMusicGap", null, typeof(AudioSource)).AddComponent<TestMusicGap>();
        test.clip = Sound("Gap");
        return test;
    }

    // The curve turns a full circle every 3 s.
    public static TestRotate TestRotate()
    {
        var test = Make("TestRotate", null).AddComponent<TestRotate>();
        // vv is private, so it is set by reflection to a curve running from 0 at time 0 to 1 at
        // time 1.
        typeof(TestRotate).GetField("vv", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(test, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        return test;
    }
}
