// Stands in for the NGUI UI library's tweens: UITweener eases one value to its end over duration
// seconds, then disables itself and reports; each subclass's Begin adds or restarts it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public List<EventDelegate> onFinished;
    public float duration;
    float factor;

    protected abstract void Apply(float t);

    /// <summary>
    /// Plays once with the game's scaled time. NGUI's UITweener also has a start delay, Loop and
    /// PingPong styles, an animation curve and an option to ignore time scale, and this stub has
    /// none of these.
    /// </summary>
    void Update()
    {
        factor = duration > 0f ? Mathf.Min(factor + Time.deltaTime / duration, 1f) : 1f;
        float t = factor;
        // These are quadratic and smoothstep curves. NGUI's UITweener uses sine-based curves for
        // these methods, so the values in between differ, though both start at 0 and end at 1.
        if (method == Method.EaseIn) t = t * t;
        else if (method == Method.EaseOut) t = t * (2f - t);
        else if (method == Method.EaseInOut) t = t * t * (3f - 2f * t);
        Apply(t);
        if (factor < 1f) return;
        // Disabled first, so a callback may restart it; the message is the finished run's.
        GameObject receiver = eventReceiver;
        string message = callWhenFinished;
        enabled = false;
        EventDelegate.Execute(onFinished);
        if (receiver != null && !string.IsNullOrEmpty(message)) receiver.SendMessage(message);
    }

    // The tween on go, added if missing, run from the start with nothing to report yet.
    protected static T Restart<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.factor = 0f;
        tween.eventReceiver = null;
        tween.callWhenFinished = "";
        tween.onFinished.Clear();
        tween.enabled = true;
        return tween;
    }

    // At t 1 the exact end value.
    protected static float Lerp(float a, float b, float t) { return t < 1f ? Mathf.Lerp(a, b, t) : b; }
    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return t < 1f ? Vector3.Lerp(a, b, t) : b; }
    protected static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return t < 1f ? Quaternion.Slerp(a, b, t) : b; }
}

// The alpha of the object's UIPanel, else of its widget.
public class TweenAlpha : UITweener
{
    UIRect rect;
    float from, to;

    protected override void Apply(float t) { rect.alpha = Lerp(from, to, t); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Restart<TweenAlpha>(go, duration);
        tween.rect = (UIRect)go.GetComponent<UIPanel>() ?? go.GetComponent<UIRect>();
        tween.from = tween.rect.alpha;
        tween.to = alpha;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    Vector3 from, to;

    protected override void Apply(float t) { transform.localPosition = Lerp(from, to, t); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Restart<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}

public class TweenScale : UITweener
{
    Vector3 from, to;

    protected override void Apply(float t) { transform.localScale = Lerp(from, to, t); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Restart<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

public class TweenRotation : UITweener
{
    Quaternion from, to;

    protected override void Apply(float t) { transform.localRotation = Lerp(from, to, t); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Restart<TweenRotation>(go, duration);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        return tween;
    }
}

// Local position and rotation toward those of the target Transform at the start.
public class TweenTransform : UITweener
{
    Vector3 fromPos, toPos;
    Quaternion fromRot, toRot;

    protected override void Apply(float t)
    {
        transform.localPosition = Lerp(fromPos, toPos, t);
        transform.localRotation = Lerp(fromRot, toRot, t);
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform to)
    {
        TweenTransform tween = Restart<TweenTransform>(go, duration);
        tween.fromPos = go.transform.localPosition;
        tween.fromRot = go.transform.localRotation;
        tween.toPos = to.localPosition;
        tween.toRot = to.localRotation;
        return tween;
    }
}

public class TweenHeight : UITweener
{
    UIWidget widget;
    int from, to;

    protected override void Apply(float t) { widget.height = (int)Mathf.Round(Lerp(from, to, t)); }

    public static TweenHeight Begin(UIWidget widget, float duration, int height)
    {
        TweenHeight tween = Restart<TweenHeight>(widget.gameObject, duration);
        tween.widget = widget;
        tween.from = widget.height;
        tween.to = height;
        return tween;
    }
}
