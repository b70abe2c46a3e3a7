/*
 * Animates a flash that grows, settles and then shrinks to nothing before destroying its own
 * GameObject. It also ties an optional Light's intensity to the current scale.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    public float MaxSize = 1.0f;
    public float AnimationSpd = 0.1f;

    private float NowAnm;
    private float t;
    private Light pl;
    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = Vector3.zero;
        pl = this.gameObject.GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        // t rises 0.25 per frame, so the scale reaches MaxSize after four frames. Next, t - 1
        // eases it to half size by the eighth frame; while t < 1 that value is negative, and Lerp
        // clamps it to 0, so it has no effect.
        float target_scale = Mathf.Lerp(0.0f, MaxSize, Mathf.Min(t, 1.0f));
        target_scale = Mathf.Lerp(target_scale, MaxSize / 2.0f, Mathf.Min(t - 1.0f, 1.0f));
        target_scale = Mathf.Lerp(target_scale, 0.0f, NowAnm);

        t += 1.0f / 4.0f;

        transform.localScale = new Vector3(target_scale, target_scale, target_scale);
        if (pl != null) pl.intensity = target_scale * 0.1f;

        // NowAnm fades the scale to 0 and ends the object once it passes 1. Both step per frame,
        // not per second.
        NowAnm += AnimationSpd;

        if (NowAnm > 1.0f)
        {
            Destroy(this.gameObject);
        }


    }
}
