using UnityEngine;

public class TestRotate : MonoBehaviour
{
    [SerializeField]
    AnimationCurve vv;
    float Time;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        Time += UnityEngine.Time.fixedDeltaTime;
        // The curve covers 3 s per unit; a value of 0.25 gives 90 degrees.
        float delta = vv.Evaluate(Time / 3);
        float angle = delta * 360;

        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
