using UnityEngine;

public class TestRotate : MonoBehaviour
{
    [SerializeField]
    AnimationCurve vv;
    float elapsedTime;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        elapsedTime += Time.fixedDeltaTime;
        // The curve covers 3 s per unit; a value of 0.25 gives 90 degrees.
        float delta = vv.Evaluate(elapsedTime / 3);
        float angle = delta * 360;

        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
