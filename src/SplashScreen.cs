/*
 * Runs a timed splash: the hint text, icon and circle start transparent, fade in, hold, fade out,
 * and then onAnimationEnd is raised if assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

using UnityDissolve;

[DissolveInEditor]
public class SplashScreen : MonoBehaviour
{
    Text hintText;
    Image hintIcon;
    Image hintCircle;
    public Action onAnimationEnd;

    private void Awake() {
        DissolveEx.Dissolve(this);

        // These paths are relative to this transform; if one is missing, Find returns null and
        // GetComponent throws.
        hintText = transform.Find("SplashScreenCanvas/HintText").GetComponent<Text>();
        hintIcon = transform.Find("SplashScreenCanvas/Headphone").GetComponent<Image>();
        hintCircle = transform.Find("SplashScreenCanvas/Circle").GetComponent<Image>();
    }

    void Start()
    {
        // Only alpha is zeroed, keeping each element's RGB for the fade-in.
        hintText.color = new Color(hintText.color.r, hintText.color.g, hintText.color.b, 0);
        hintIcon.color = new Color(hintIcon.color.r, hintIcon.color.g, hintIcon.color.b, 0);
        hintCircle.color = new Color(hintCircle.color.r, hintCircle.color.g, hintCircle.color.b, 0);

        // Invoke looks methods up by string, so renaming StartFadeIn or StartFadeOut breaks the
        // chain.
        Invoke("StartFadeIn", 0.5f);
    }

    void StartFadeIn() {
        // From Start, the circle fades in at 0.5–1.5 s and the text and icon at 1.0–2.0 s.
        hintText.DOFade(1, 1).SetDelay(0.5f);
        hintIcon.DOFade(1, 1).SetDelay(0.5f);
        hintCircle.DOFade(1, 1);

        Invoke("StartFadeOut", 4);
    }

    void StartFadeOut() {
        hintIcon.DOFade(0, 1);
        hintText.DOFade(0, 1);
        hintCircle.DOFade(0, 1);

        // The fade-out runs 4.5–5.5 s and the callback fires at 6.5 s.
        Invoke("OnAnimationEnd", 2);
    }

    void OnAnimationEnd() {
        if (onAnimationEnd != null) {
            onAnimationEnd();
        }
    }
}
