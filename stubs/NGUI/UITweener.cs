// Stand-in for the NGUI toolkit's tweens: UITweener, TweenScale, TweenAlpha and TweenPosition,
// animated each frame on the engine's game time and stopping at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1;

    private float factor;
    private int direction = 1;
    private bool playing;
    private bool begun;
    private float delayLeft;

    public bool isPlaying
    {
        get { return playing; }
    }

    public void ResetToBeginning()
    {
        begun = false;
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    public void PlayForward()
    {
        Play(1);
    }

    public void PlayReverse()
    {
        Play(-1);
    }

    private void Play(int dir)
    {
        direction = dir;
        playing = true;
    }

    private void Update()
    {
        if (!playing) return;
        if (!begun)
        {
            begun = true;
            delayLeft = delay;
        }
        if (delayLeft > 0)
        {
            delayLeft -= Time.deltaTime;
            return;
        }
        // The factor moves in a straight line with no animation curve, and the tween stops once it
        // reaches the end. NGUI's UITweener also offers loop and ping-pong styles and a finished
        // callback, which this stub lacks.
        factor = duration > 0 ? System.Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f) : (direction > 0 ? 1 : 0);
        Sample(factor);
        if (factor == (direction > 0 ? 1 : 0)) playing = false;
    }

    protected abstract void Sample(float f);

    protected static float Lerp(float from, float to, float f)
    {
        return from * (1 - f) + to * f;
    }

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float f)
    {
        return new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Lerp(from, to, f);
    }

    /// <summary>Tweens the object's scale from where it is now to the given scale.</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween == null) tween = go.AddComponent<TweenScale>();
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Sample(float f)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget) widget.alpha = Lerp(from, to, f);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Lerp(from, to, f);
    }
}
