/*
 * Drives the game-over screen: it shows and counts up the score, animates the restart circles, and
 * turns a restart press into a restart, an ad request or a fade-out. Start enables the restart
 * area after one second and starts the circle pulses after 1.6 seconds. A restart needs a press
 * followed by a release inside the button's circle collider. Callers subscribe to the Action
 * fields, which are raised only when non-null. Disabling the collider, whether by the random
 * branch or ForceFadeOut, blocks further presses.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityDissolve;
using UnityEngine.SocialPlatforms;
using System.IO;

[DissolveInEditor]
public class EndGameScreen : MonoBehaviour
{
    [SerializeField][Component("EndGameScreenCanvas/TextScore")] public Text textScore;
    [SerializeField][Component("EndGameScreenCanvas/TextBestScore")] public Text textBestScore;
    [SerializeField][Component("EndGameScreenCanvas/TextNewRecord")] public Text textNewRecord;
    [SerializeField][Component("EndGameScreenCanvas/TextContinue")] public Text textContinue;
    [SerializeField][Component("EndGameScreenCanvas/TextRetry")] public Text textRetry;
    [SerializeField][Component("EndGameScreenCanvas/TextErrorLoadAds")] public Text textErrorLoadAds;

    public bool isContinueLeft = false;
    public Action onWatchAdsRequest;
    public Action onWatchAdsAfterGameOverRequest;
    public Action onHomebuttonClicked;
    public GameObject HomeButtonObject;
    [SerializeField][Component("EndGameScreenCanvas")] public Animation fadeoutAnimation;
    [SerializeField][Component("Button")] public Animation buttonAnimation;
    [SerializeField][Component("Button")] private ButtonAnimationEvent button;
    public int RandomAdsShowPercentage=20;
    [SerializeField][Component("EndGameScreenCanvas/Glow")] public Image glow;
    [SerializeField][Component("EndGameScreenCanvas/ButtonLeaderboard")] public Transform leaderboardButton;
    [SerializeField][Component("EndGameScreenCanvas/ButtonShare")] public Transform shareButton;
    [SerializeField][Component("EndGameScreenCanvas/ButtonCredits")] public Transform creditButton;
    [Component("Button/Circle1")] public CircleRenderer circle1;
    [Component("Button/Circle2")] public CircleRenderer circle2;
    [Component("Button/Circle3")] public CircleRenderer circle3;
    [Component("Button/Circle4")] public CircleRenderer circle4;

    [Component("EndGameScreenCanvas/ButtonRestart")] public Button restartButtonArea;

    [Component("Button")]
    public AudioSource restartSound;

    public Action onRestartGame;
    public Action onOpenHighscore;
    public Action onShareGame;
    public Action onOpenCredits;
    public Action onScoreChange;

    private string ScreenshotName = "screenshot.png";
    private bool isReleaseButtonPressed = false;

    /// <summary>
    /// The restart area stays hidden until AllowHit runs, so an early tap cannot restart.
    /// </summary>
    void Awake()
    {
        restartButtonArea.gameObject.SetActive(false);

        // Before onRestartGame is raised, the button is moved under this screen's parent, so it
        // stops being a child of this screen.
        this.button.onClick = () =>
        {
            this.button.gameObject.transform.parent = this.transform.parent;
            if (this.onRestartGame != null)
            {
                this.onRestartGame();
            }
        };
    }

    // Use this for initialization
    void Start()
    {
        Invoke("AllowHit", 1f);
        Invoke("AnimateCircles", 1.6f);

        // Only debug builds report this achievement, and they report it at 100 percent.
        if (Debug.isDebugBuild)
        {
            Social.ReportProgress("200_brave", 100.0, success =>
            {
                Debug.Log("report achievement success");
            });
        }
    }

    public void PlayCircleFadeIn()
    {
        button.GetComponent<Animation>().Play("FadeIn");
    }

    void AllowHit()
    {
        restartButtonArea.gameObject.SetActive(true);
    }

    void FadeInCirlce(CircleRenderer r)
    {
        // The circle keeps its current colour as the tween target and starts from the same colour
        // with alpha 0.
        var startColor = r.color;
        var resultColor = startColor;
        startColor.a = 0f;
        r.color = startColor;
        DOTween.To(() => r.color, v => r.color = v, resultColor, .5f);
    }

    /// <summary>
    /// The start delays are 0.1, 0.4, 0.7 and 1.0 seconds, so the pulses ripple from circle4 inward
    /// to circle1.
    /// </summary>
    void AnimateCircles()
    {
        StartCoroutine(AnimateCircleColor(this.circle4, 2f, 0.1f));
        StartCoroutine(AnimateCircleColor(this.circle3, 2f, 0.4f));
        StartCoroutine(AnimateCircleColor(this.circle2, 2f, 0.7f));
        StartCoroutine(AnimateCircleColor(this.circle1, 2f, 1.0f));
    }

    /// <summary>
    /// Waits for delay, then loops forever: alpha rises by 0.2 over half of period and falls back
    /// over the other half. With period 2 that is one second each way.
    /// </summary>
    IEnumerator AnimateCircleColor(CircleRenderer r, float period, float delay)
    {
        yield return new WaitForSeconds(delay);

        var c = r.color;
        var c2 = c;
        c2.a += 0.2f;

        var seq = DOTween.Sequence();
        seq.Append(DOTween.To(() => r.color, v => r.color = v, c2, period * .5f));
        seq.Append(DOTween.To(() => r.color, v => r.color = v, c, period * .5f));
        seq.SetLoops(-1);
    }

    /// <summary>
    /// A press counts only while the circle collider is enabled. The flag it sets is what
    /// OnRestartButtonReleased checks for.
    /// </summary>
    public void OnRestartButtonPushed()
    {
        var circleCollider = button.GetComponent<CircleCollider2D>();
        if (circleCollider.enabled)
        {
            this.buttonAnimation.Play("ButtonPressedAnimation");
            this.isReleaseButtonPressed = true;
        }
    }



    public void OnRestartButtonReleased()
    {
        var circleCollider = button.GetComponent<CircleCollider2D>();
        if (this.isReleaseButtonPressed && circleCollider.enabled)
        {
            this.buttonAnimation.Play("ButtonReleasedAnimation", PlayMode.StopAll);
            this.isReleaseButtonPressed = false;

            // The release position comes from the first touch, or the mouse if there is none. It
            // is converted to world space through the main camera and tested against the circle
            // collider.
            var point = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
            var touchPoint = (Vector2)Camera.main.ScreenToWorldPoint(point);
            var hitCollider = circleCollider.OverlapPoint(touchPoint);


            if (hitCollider)
            {
                // While a continue is left, a hit only asks for an ad through onWatchAdsRequest.
                if (isContinueLeft)
                {
                    if (onWatchAdsRequest != null)
                        onWatchAdsRequest();
                }
                else
                {
                    //random % 
                    var randomNumber = UnityEngine.Random.Range(0, 100);
                    Debug.Log("Random ads value= " + randomNumber);
                    if (randomNumber >= this.RandomAdsShowPercentage)
                    {
                        fadeoutAnimation.Play("EndGameScreenFadeOut");
                        buttonAnimation.Play("ButtonBoomAnimation");
                        // Disabling the collider makes later presses and releases do nothing.
                        circleCollider.enabled = false;
                    }
                    else if (this.onWatchAdsAfterGameOverRequest != null)
                    {
                        this.onWatchAdsAfterGameOverRequest();
                    }
                }
                this.isReleaseButtonPressed = false;
                restartSound.Play();
            }
        }
    }

    public void OnRestartButtonClick()
    {

    }

    public void OnScoreChange()
    {
        if (this.onScoreChange != null)
        {
            this.onScoreChange();
        }
    }

    public void OnOpenHighscore()
    {
        SocialHelper.AuthThenDo(Social.ShowLeaderboardUI);
    }

    public void OnShareGame()
    {
        ShareScreenshotWithText("Amazing! This is my score in #ColorWaves! Can you beat my score?: https://www.game-studio.example/");
    }

    public void ShareScreenshotWithText(string text)
    {
        StartCoroutine(CaptureAndShare(text));
    }

    /// <summary>
    /// An old screenshot is deleted first, so the existence check below waits for the new capture.
    /// The loop polls each frame and stops sharing silently after 5 seconds.
    /// </summary>
    IEnumerator CaptureAndShare(string text)
    {
        string path = Application.persistentDataPath + "/" + ScreenshotName;


        if (File.Exists(path))
        {
            File.Delete(path);
        }

        UnityEngine.ScreenCapture.CaptureScreenshot(ScreenshotName);
        float startTime = Time.time;
        while (!System.IO.File.Exists(path))
        {
            if (Time.time - startTime > 5f)
            {
                yield break;
            }

            yield return null;
        }

        if (System.IO.File.Exists(path))
        {
            UnityNativeShareKit.NativeWrapper.ShareScreenshotAndText(text, path, true, "Select App To Share With");
        }
    }


    public void OnOpenCredits()
    {
        if (this.onOpenCredits != null)
        {
            this.onOpenCredits();
        }
    }

    /// <summary>
    /// Plays the pressed object's clip on a temporary GameObject destroyed after 2 seconds, then
    /// scales the object to 1.2 with an OutBack overshoot of 5.
    /// </summary>
    public void OnButtonPressDown(BaseEventData e)
    {
        Debug.Log("button down pressed");
  
        var oneShotSoundObj = new GameObject("_PlaySoundClip");
        var soundSource = oneShotSoundObj.AddComponent<AudioSource>();
        soundSource.PlayOneShot(e.selectedObject.GetComponent<AudioSource>().clip);
        Destroy(oneShotSoundObj,2f);
        e.selectedObject.transform.DOScale(Vector3.one * 1.2f, 0.26f).SetEase(Ease.OutBack, 5f);
        
    }

    public void OnButtonPressUp(BaseEventData e)
    {
        Debug.Log("button up pressed");
        
        // Running tweens are killed first, so a press-down scale still running cannot fight the
        // return to scale 1.
        e.selectedObject.transform.DOKill();
        e.selectedObject.transform.DOScale(Vector3.one * 1f, 0.2f).SetEase(Ease.OutBack, 5f);

    }

    /// <summary>
    /// scoreCurrentValue holds the counter's progress and is the start value the counter tween
    /// reads. scoreToValue is its target.
    /// </summary>
    private int scoreCurrentValue, scoreToValue;
    public void TweenScore(int fromValue, int toValue)
    {

        this.scoreCurrentValue = fromValue;
        this.scoreToValue = toValue;
        this.textScore.text = fromValue.ToString();
        GetComponent<Animation>().Play();
        // The counter starts 0.5 seconds after the default animation. For example, 10 to 40 counts
        // up through whole numbers over 0.3 seconds.
        Invoke("StartCounter", .5f);
    }

    void StartCounter()
    {
        DOTween.To(() => this.scoreCurrentValue, (val =>
        {
            this.textScore.text = val.ToString();
            this.scoreCurrentValue = val;
        }), this.scoreToValue, .3f);
    }

    public void ActivateSelf(float time)
    {
        Invoke("Act", time);
    }

    void Act()
    {
        gameObject.SetActive(true);
        fadeoutAnimation.Play("EndGameScreenFadeIn");
    }

    /// <summary>
    /// Same fade-out as the random branch of the release handler, but it needs no press and no
    /// roll.
    /// </summary>
    public void ForceFadeOut()
    {
        var circleCollider = button.GetComponent<CircleCollider2D>();
        circleCollider.enabled = false;
        fadeoutAnimation.Play("EndGameScreenFadeOut");
        buttonAnimation.Play("ButtonBoomAnimation");
    }

    public void HomeButton()
    {
        if (this.onHomebuttonClicked != null)
        {
            this.onHomebuttonClicked();
        }
    }
}
