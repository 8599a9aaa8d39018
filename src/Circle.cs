/*
 * Every frame, draws concentric rings across the child `LineRenderer`s, centred between
 * `FirstPoint` and `SecondPoint` with half their distance as the outer radius. Each further ring
 * is `RadiusDelta` smaller, 0.9 times narrower and 0.2 less opaque. After `Shrink`, `SecondPoint`
 * slides toward `FirstPoint` each frame, the rings fade toward transparent white, and the object
 * is destroyed once the points are within 0.1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Circle : MonoBehaviour
{
    [SerializeField] public Material CircleMaterial;
    [SerializeField] public float MinimalRadius;
    [SerializeField] public Color BaseColor;
    [SerializeField] public float ThetaScale = 0.1f;
    [SerializeField] public List<LineRenderer> lineRenderers = new List<LineRenderer>();
    [SerializeField] public float CircleWidth;
    [SerializeField] public float RadiusDelta;
    [SerializeField] public float ZPosition;

    public Vector3 FirstPoint;
    public Vector3 SecondPoint;

    private bool endCircle;

	void Start ()
	{
	    lineRenderers = new List<LineRenderer>(GetComponentsInChildren<LineRenderer>());
	}
	
	void Update ()
	{
	    if (endCircle)
	    {
	        // The distance shrinks by 40% per frame and so depends on frame rate: 1 becomes 0.6,
	        // then 0.36, and falls below 0.1 after five frames.
	        SecondPoint = Vector3.Lerp(SecondPoint, FirstPoint, 0.4f);
            if (Vector3.Distance(SecondPoint, FirstPoint) < 0.1f)
                Destroy(gameObject);
	    }

	    Vector3 center = (SecondPoint + FirstPoint) / 2;
        float radius = (FirstPoint - SecondPoint).magnitude / 2;
	    // Below `MinimalRadius` nothing is updated, so the rings keep their last shape.
	    if (radius < MinimalRadius)
	        return;

	    // With a `ThetaScale` of 0.1, 2π/0.1 ≈ 62.8 truncates to 62 segments; `sizeValue` is
	    // recomputed as 2π/62 so the steps close the circle exactly.
	    int segSteps = (int) (2.0f*Mathf.PI/ThetaScale);
	    float sizeValue = 2.0f*Mathf.PI/segSteps;
        Color curColor = BaseColor;
	    float curWidth = CircleWidth;
        foreach (LineRenderer lineRenderer in lineRenderers)
        {
            lineRenderer.material = CircleMaterial;
            lineRenderer.SetColors(curColor, curColor);
            lineRenderer.SetWidth(curWidth, curWidth);
            lineRenderer.SetVertexCount(segSteps + 1);
            curWidth *= 0.9f;
            // While ending, `curColor` is never reduced, so every ring gets the same colour, 60%
            // of the way to transparent white.
            if (endCircle)
            {
                Color end = new Color(1, 1, 1, 0);
                Color newColor = Color.Lerp(curColor, end, 0.6f);
                lineRenderer.SetColors(newColor, newColor);
            }
            else
                curColor.a -= 0.2f;
	    }

        for (int i = 0; i <= segSteps; ++i)
        {
            // `i % segSteps` makes the final vertex equal the first, which closes the loop.
            float theta = (i % (segSteps)) * sizeValue;
            float x = Mathf.Cos(theta);
            float y = Mathf.Sin(theta);
            float curRadius = radius;
            foreach (LineRenderer lineRenderer in lineRenderers)
            {
                // `curRadius` is not reduced on `continue`, so once a ring is too small, all later
                // rings are hidden too; a radius of 0.5 with a delta of 0.2 draws rings at 0.5 and
                // 0.3 and hides the rest.
                if (curRadius < RadiusDelta)
                {
                    lineRenderer.SetVertexCount(0);
                    continue;
                }
                float newX = center.x + curRadius * x;
                float newY = center.y + curRadius * y;
                Vector3 pos = new Vector3(newX, newY, ZPosition);
                lineRenderer.SetPosition(i, pos);
                curRadius -= RadiusDelta;
            }
        }
	}

    private void OnDestroy()
    {
    }

    public void Shrink()
    {
        endCircle = true;
    }
};
