/*
 * Scales this sprite to twice the Target's scale and fades it out as the Target grows. The alpha
 * is 6 - 5 × the Target's x scale, clamped to 0..1. A Target scale of 1.0 or less gives full
 * opacity, 1.1 gives 0.5, and 1.2 or more hides the sprite.
 */
using UnityEngine;
using net_pb;

public class CloudsScale : MonoBehaviour
{
    public GameObject Target;

    UISprite A0;

    float Scale;

    void Start()
    {
        A0 = gameObject.GetComponent<UISprite>();

        Scale = 2f;
    }

    void Update ()
    {
        Vector3 temp2 = Target.transform.localScale;
        // Once the scale already matches, the frame is skipped, so the alpha is only recalculated
        // when the Target's scale changes.
        if(temp2.x * Scale == gameObject.transform.localScale.x)
        {
            return;
        }
        gameObject.transform.localScale = Target.transform.localScale * Scale;

        float temp = 6 - Target.transform.localScale.x * 5;
        if(temp < 0)
        {
            temp = 0;
        }
        if (temp > 1)
        {
            temp = 1;
        }
        A0.color = new Color(1f, 1f, 1f, temp);
    }
}
