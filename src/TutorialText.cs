using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Pulses alpha to 0.1 and back, 2 s each way, forever, after 1.5 s.
        GetComponent<Text>().DOFade(0.1f, 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(1.5f);
    }

    public void Fade() {
        GetComponent<Text>().DOKill(false);
        GetComponent<Text>().DOFade(0, 0.3f);
	}
}
