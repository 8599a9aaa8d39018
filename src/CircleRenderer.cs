/*
 * Redraws one `LineRenderer` circle every frame, in edit mode as well, from a local centre and
 * radius taken through the object's transform.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CircleRenderer : MonoBehaviour
{
    [SerializeField] public LineRenderer lineRenderer;
    [SerializeField] public Material material;
    [SerializeField] public Vector3 center;
    [SerializeField] public float radius;
    [SerializeField] public float width;
    [SerializeField] public Color color;
    [SerializeField] public float thetaScale = 0.1f;

    void Update ()
    {
        // This uses the same closed segmentation as `Circle`: a `thetaScale` of 0.1 gives 62
        // segments and 63 vertices.
        int segSteps = (int) (2.0f*Mathf.PI/thetaScale);
        float sizeValue = 2.0f*Mathf.PI/segSteps;
        lineRenderer.material = material;
        lineRenderer.SetColors(color, color);
        lineRenderer.SetWidth(width, width);
        lineRenderer.SetVertexCount(segSteps + 1);

        // `TransformVector` applies rotation and scale but not position, and x and y are scaled
        // separately, so a non-uniform scale draws an ellipse.
        Vector3 rad = transform.TransformVector(new Vector3(radius, radius, radius));
        Vector3 cent = transform.TransformPoint(center);
        for (int i = 0; i <= segSteps; ++i)
        {
            float theta = (i % (segSteps)) * sizeValue;
            float x = Mathf.Cos (theta);
            float y = Mathf.Sin (theta);
            float newX = cent.x + rad.x * x;
            float newY = cent.y + rad.y * y;
            lineRenderer.SetPosition(i, new Vector3(newX, newY, cent.z));
        }
    }
};
