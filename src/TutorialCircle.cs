/*
 * Pulses the sprite's alpha toward 0.1 and back forever after 1.5 s; Fade replaces this loop with
 * a 0.3 s fade to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialCircle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().DOFade(0.1f, 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(1.5f);
    }

    public void Fade() {
        // Passing false stops the loop where it is instead of completing it.
        GetComponent<SpriteRenderer>().DOKill(false);
        GetComponent<SpriteRenderer>().DOFade(0, 0.3f);
    }
}
