/*
 * UpdateScore stores a score and starts the animation; OnScoreChange later writes the stored value
 * to the text and clears the busy flag.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityDissolve;

[DissolveInEditor]
public class GameScreen : MonoBehaviour {
    [SerializeField]
    [Component("TextScore")]
    public Text textScore;

    [Component]
    [SerializeField]
    public Animation animation;

    bool bScoreIsChanging;
    int  NewScore;

    private void Awake() {
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void UpdateScore(int Score) {
        textScore.gameObject.SetActive(true);
        // While a change is pending, calls only replace NewScore: UpdateScore(5) then
        // UpdateScore(6) plays the clip once and shows 6.
        if (!bScoreIsChanging) {
            animation.Play();
        }
        bScoreIsChanging = true;
        NewScore = Score;
    }

    public void OnScoreChange() {
        textScore.text = NewScore.ToString();
        bScoreIsChanging = false;
    }
}
