/*
 * PlayFadeOut fades each TutorialCircle found below this object and plays the fade-out clip, while
 * PlayFadeIn plays the fade-in clip; the assigned callbacks run for animation end and the two
 * purchase buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

using UnityDissolve;

[DissolveInEditor]
public class OpenScreen : MonoBehaviour {
    [SerializeField]
    [Component]
    public Animation fadeoutAnimation;

    public Action onFadeoutEnd;

    private void Awake() {
        DissolveEx.Dissolve(this);
    }

    public void PlayFadeOut() {
        // Only active objects are collected by default, so inactive circles keep their looping
        // tweens.
        var arr = GetComponentsInChildren<TutorialCircle>();
        foreach (var it in arr) {
            it.Fade();
        }
        // The name must match a clip on this Animation component, or nothing plays.
        fadeoutAnimation.Play("OpenScreenFadeOut.prefab");
    }

    public void PlayFadeIn() {
        fadeoutAnimation.Play("OpenScreenFadeIn.prefab");
    }

    void OnAnimationEnd() {
        // An unassigned callback makes this a no-op.
        if (onFadeoutEnd != null) {
            onFadeoutEnd();
        }
    }

    public GameObject ButtonRemoveAds;
    public GameObject ButtonRestorePurchase;
    public Action OnRestorePurchase;
    public Action onBuyRemoveAds;

    public void OnButton_NoAds() {
        if (onBuyRemoveAds != null) {
            onBuyRemoveAds();
        }
    }

    public void OnButton_RestorePurchase() {
        if (OnRestorePurchase != null) {
            OnRestorePurchase();
        }
    }
}
