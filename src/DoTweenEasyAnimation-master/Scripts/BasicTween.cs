/*
 * Drives a simple tween on this object's transform. Each Update adds elapsed time, and Frame turns
 * that time into 0–1 progress based on tweenType. The curve reshapes the progress, and the result
 * lerps position, Euler rotation or local scale from `from` to `to`. Play and Clear both zero the
 * elapsed time and restore the scale captured in Awake, so Awake has to run first.
 */
using UnityEngine;
using System;

public class BasicTween : MonoBehaviour
{
    public TweenType tweenType;

    public TweenObjType objType;
    public Vector3 from;
    public Vector3 to;
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public Vector3 startRatate;
    [HideInInspector]
    public Vector3 startScale;
    public AnimationCurve curve;
    public System.Action OnFinshed;
    public float timeLength;
    [SerializeField]
    private bool isStart = false;
    private float frame = 0f;
    /// <summary>
    /// Captures the starting transform before any tween moves it. Of these values, only startScale
    /// is read back in this class, by Play and Clear.
    /// </summary>
    void Awake()
    {
        this.startPos = transform.position;
        this.startRatate = transform.eulerAngles;
        this.startScale = transform.localScale;
    }
    void Update()
    {
        if (isStart)
        {
            this.frame += Time.deltaTime;
            switch (this.objType)
            {
                case TweenObjType.Position:
                    this.transform.position = Vector3.Lerp(from, to, this.curve.Evaluate(this.Frame));
                    break;
                case TweenObjType.Rotation:
                    this.transform.eulerAngles = Vector3.Lerp(from, to, this.curve.Evaluate(Frame));
                    break;
                case TweenObjType.Scale:
                    this.transform.localScale = Vector3.Lerp(from, to, this.curve.Evaluate(Frame));
                    break;
            }
            // A Once tween stops here only when a callback is set. The callback is copied and the
            // field is nulled before it is invoked, so a handler can assign a new OnFinshed and
            // call Play without it being wiped.
            if (Frame >= 1f && this.tweenType == TweenType.Once)
            {
                if (this.OnFinshed != null)
                {
                    this.isStart = false;
                    System.Action onFinshed = this.OnFinshed;
                    this.Clear();
                    this.OnFinshed = null;
                    onFinshed();
                }
            }
        }
    }
    /// <summary>
    /// Maps elapsed seconds to progress: Loop wraps, Once clamps at 1, and PingPong rises on even
    /// cycles and falls on odd ones. For example, with timeLength 2 and 3 seconds elapsed, PingPong
    /// is in cycle 1 and returns (2 - 1) / 2 = 0.5.
    /// </summary>
    private float Frame
    {
        get
        {
            switch (this.tweenType)
            {
                case TweenType.Loop:
                    return this.frame % this.timeLength / this.timeLength;
                case TweenType.Once:
                    return Mathf.Min(1, this.frame / this.timeLength);
                case TweenType.PingPong:
                    if ((int)(this.frame / this.timeLength) % 2 == 0)
                        return this.frame % this.timeLength / this.timeLength;
                    else
                        return (this.timeLength - this.frame % this.timeLength) / this.timeLength;
            }
            return 0;
        }
    }
    #region "easy use function"
    #region tween scale
    /// <summary>
    /// Sets both endpoints and restarts, animating whichever property objType selects.
    /// </summary>
    public void ChangeScale(Vector3 from_, Vector3 to_)
    {
        from = from_;
        to = to_;
        this.Play();
    }
    #endregion
    #endregion

    #region "basic function"
    internal void Play()
    {
        this.transform.localScale = this.startScale;
        this.frame = 0;
        isStart = true;
    }
    internal void Clear()
    {
        this.frame = 0;
        isStart = false;
        this.transform.localScale = startScale;
    }
    #endregion
}
