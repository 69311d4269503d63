// Stands in for NGUI's tweens (UITweener, TweenScale, TweenRotation): play once from `from` to `to` over `duration`, then stop.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        // Linear only; NGUI's UITweener also applies its animation curve and supports loop and
        // ping-pong styles.
        factor = duration > 0f ? Mathf.Min(1f, factor + Time.deltaTime / duration) : 1f;
        Sample(factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    }
}
