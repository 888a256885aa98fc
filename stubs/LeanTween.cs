// Stand-in for the LeanTween tweening library (LeanTween, LTDescr, LTSeq, LeanTweenType, LTBezierPath, LeanTweenExt).
// Tweens advance every frame from the value at their start to the target, with eases, delays, ping-pong and counted loops and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
    easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc,
    easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
}

public class LTDescr
{
    static int lastId;
    public readonly int id = ++lastId;
    internal GameObject target;
    internal float time, delay, passed;
    internal Action begin;
    internal Action<float> apply;
    internal Func<float, float> ease = t => t;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal int loops = 1;
    internal bool pingPong, started, backwards;
    internal (float from, float to)? valueRange;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    /// <summary>There and back, that many times; none or less than one: for ever.</summary>
    public LTDescr setLoopPingPong(int loops = -1) { pingPong = true; this.loops = loops; return this; }
    public LTDescr setLoopCount(int loops) { this.loops = loops; return this; }
    public LTDescr setEase(LeanTweenType type) { ease = Ease.Of(type); return this; }
    public LTDescr setEase(AnimationCurve curve) { ease = curve.Evaluate; return this; }
    public LTDescr setEaseInQuad() => setEase(LeanTweenType.easeInQuad);
    public LTDescr setEaseOutQuad() => setEase(LeanTweenType.easeOutQuad);
    public LTDescr setEaseInOutQuad() => setEase(LeanTweenType.easeInOutQuad);
    public LTDescr setEaseInCubic() => setEase(LeanTweenType.easeInCubic);
    public LTDescr setEaseOutCubic() => setEase(LeanTweenType.easeOutCubic);
    public LTDescr setEaseInOutCubic() => setEase(LeanTweenType.easeInOutCubic);
    public LTDescr setEaseInOutQuint() => setEase(LeanTweenType.easeInOutQuint);
    public LTDescr setEaseInSine() => setEase(LeanTweenType.easeInSine);
    public LTDescr setEaseOutSine() => setEase(LeanTweenType.easeOutSine);
    public LTDescr setEaseInOutSine() => setEase(LeanTweenType.easeInOutSine);
    public LTDescr setEaseInOutExpo() => setEase(LeanTweenType.easeInOutExpo);
    public LTDescr setEaseInCirc() => setEase(LeanTweenType.easeInCirc);
    public LTDescr setEaseOutCirc() => setEase(LeanTweenType.easeOutCirc);
    public LTDescr setEaseInOutCirc() => setEase(LeanTweenType.easeInOutCirc);
    public LTDescr setEaseInBounce() => setEase(LeanTweenType.easeInBounce);
    public LTDescr setEaseOutBounce() => setEase(LeanTweenType.easeOutBounce);
    public LTDescr setEaseInElastic() => setEase(LeanTweenType.easeInElastic);
    public LTDescr setEaseOutElastic() => setEase(LeanTweenType.easeOutElastic);
    public LTDescr setEasePunch() => setEase(LeanTweenType.punch);

    /// <summary>Moves the tween on by dt; false once it has ended.</summary>
    internal bool Advance(float dt)
    {
        if (target is not null && !target) return false;
        if (delay > 0) { delay -= dt; if (delay > 0) return true; dt = -delay; delay = 0; }
        if (!started) { started = true; begin?.Invoke(); }
        passed += dt;
        float ratio = time <= 0 ? 1 : Math.Min(passed / time, 1);
        Apply(backwards ? 1 - ratio : ratio);
        if (ratio < 1) return true;
        passed = 0;
        if (pingPong && !backwards) { backwards = true; return true; }
        backwards = false;
        if (loops <= 0 || --loops > 0) return true;
        onComplete?.Invoke();
        return false;
    }

    void Apply(float ratio)
    {
        float e = ease(ratio);
        apply?.Invoke(e);
        onUpdate?.Invoke(valueRange is var (from, to) ? from + (to - from) * e : e);
    }
}

public class LTSeq
{
    float end;
    public LTSeq append(float delay) { end += delay; return this; }
    /// <summary>The tween starts when what was appended before it has ended.</summary>
    public LTSeq append(LTDescr tween)
    {
        float own = tween.delay;
        tween.delay = end + own;
        end += own + tween.time * (tween.pingPong ? 2 : 1) * Math.Max(tween.loops, 1);
        return this;
    }
}

/// <summary>Cubic Bézier segments, four points each: start, first control, second control, end.</summary>
public class LTBezierPath
{
    readonly Vector3[] pts;
    public LTBezierPath(Vector3[] pts) { this.pts = pts; }
    public Vector3 point(float ratio)
    {
        int segments = pts.Length / 4;
        float s = Mathf.Clamp01(ratio) * segments;
        int i = Math.Min((int)s, segments - 1);
        float t = s - i, u = 1 - t;
        Vector3 a = pts[i * 4], b = pts[i * 4 + 1], c = pts[i * 4 + 2], d = pts[i * 4 + 3];
        return a * (u * u * u) + b * (3 * u * u * t) + c * (3 * u * t * t) + d * (t * t * t);
    }
}

static class Ease
{
    /// <summary>Reads the ease from its name: In, Out or InOut of a base curve.</summary>
    public static Func<float, float> Of(LeanTweenType type)
    {
        string name = type.ToString();
        if (type == LeanTweenType.punch) return t => t >= 1 ? 0 : MathF.Sin(3 * MathF.PI * t) * (1 - t);
        if (!name.StartsWith("ease")) return t => t;
        bool inOut = name.StartsWith("easeInOut"), isIn = !inOut && name.StartsWith("easeIn");
        Func<float, float> f = Base(name.Substring(inOut ? 9 : isIn ? 6 : 7));
        if (isIn) return f;
        if (!inOut) return t => 1 - f(1 - t);
        return t => t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
    }

    static Func<float, float> Base(string curve) => curve switch
    {
        "Quad" => t => t * t,
        "Cubic" => t => t * t * t,
        "Quart" => t => t * t * t * t,
        "Quint" => t => t * t * t * t * t,
        "Sine" => t => 1 - MathF.Cos(t * MathF.PI / 2),
        "Expo" => t => t <= 0 ? 0 : MathF.Pow(2, 10 * t - 10),
        "Circ" => t => 1 - MathF.Sqrt(1 - t * t),
        "Back" => t => 2.70158f * t * t * t - 1.70158f * t * t,
        "Elastic" => t => t <= 0 || t >= 1 ? t : -MathF.Pow(2, 10 * t - 10) * MathF.Sin((10 * t - 10.75f) * 2 * MathF.PI / 3),
        "Bounce" => t => 1 - BounceOut(1 - t),
        _ => t => t,
    };

    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d; return n * t * t + 0.984375f;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>
    /// Tweens move only when the host calls this with the frame's time step, unlike LeanTween,
    /// which advances them by itself every frame from its own update loop.
    /// </summary>
    internal static void Advance(float dt)
    {
        foreach (var t in tweens.ToList())
            if (tweens.Contains(t) && !t.Advance(dt)) tweens.Remove(t);
    }
    internal static void Clear() => tweens.Clear();

    static LTDescr Add(GameObject target, float time, Action begin, Action<float> apply)
    {
        var d = new LTDescr { target = target, time = time, begin = begin, apply = apply };
        tweens.Add(d);
        return d;
    }
    internal static LTDescr Tween<T>(GameObject target, float time, Func<T> get, Action<T> set, T to, Func<T, T, float, T> lerp)
    {
        T from = default;
        return Add(target, time, () => from = get(), e => set(lerp(from, to, e)));
    }
    static Vector3 V(Vector3 a, Vector3 b, float e) => Vector3.LerpUnclamped(a, b, e);
    static float F(float a, float b, float e) => a + (b - a) * e;
    static Color C(Color a, Color b, float e) => new Color(F(a.r, b.r, e), F(a.g, b.g, e), F(a.b, b.b, e), F(a.a, b.a, e));
    static Vector3 With(Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; return v; }
    static float Of(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;


    public static LTDescr move(GameObject go, Vector3 to, float time) => Tween(go, time, () => go.transform.position, v => go.transform.position = v, to, V);
    public static LTDescr move(GameObject go, Vector2 to, float time) => move(go, (Vector3)to, time);
    public static LTDescr move(RectTransform rt, Vector3 to, float time) =>
        Tween(rt.gameObject, time, () => (Vector3)rt.anchoredPosition, v => rt.anchoredPosition = v, to, V);
    public static LTDescr move(GameObject go, LTBezierPath path, float time) => Add(go, time, null, e => go.transform.position = path.point(e));
    public static LTDescr moveX(GameObject go, float to, float time) => MoveAxis(go, 0, to, time, false);
    public static LTDescr moveY(GameObject go, float to, float time) => MoveAxis(go, 1, to, time, false);
    public static LTDescr moveLocalX(GameObject go, float to, float time) => MoveAxis(go, 0, to, time, true);
    public static LTDescr moveLocalY(GameObject go, float to, float time) => MoveAxis(go, 1, to, time, true);
    public static LTDescr moveX(RectTransform rt, float to, float time) =>
        Tween(rt.gameObject, time, () => rt.anchoredPosition.x, x => rt.anchoredPosition = new Vector2(x, rt.anchoredPosition.y), to, F);
    public static LTDescr moveY(RectTransform rt, float to, float time) =>
        Tween(rt.gameObject, time, () => rt.anchoredPosition.y, y => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, y), to, F);
    static LTDescr MoveAxis(GameObject go, int axis, float to, float time, bool local)
    {
        Transform t = go.transform;
        return Tween(go, time, () => Of(local ? t.localPosition : t.position, axis),
            v => { if (local) t.localPosition = With(t.localPosition, axis, v); else t.position = With(t.position, axis, v); }, to, F);
    }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => Tween(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, to, V);

    public static LTDescr scale(GameObject go, Vector3 to, float time) => Tween(go, time, () => go.transform.localScale, v => go.transform.localScale = v, to, V);
    public static LTDescr scale(RectTransform rt, Vector3 to, float time) => scale(rt.gameObject, to, time);
    public static LTDescr scaleX(GameObject go, float to, float time) =>
        Tween(go, time, () => go.transform.localScale.x, x => go.transform.localScale = With(go.transform.localScale, 0, x), to, F);
    public static LTDescr scaleY(GameObject go, float to, float time) =>
        Tween(go, time, () => go.transform.localScale.y, y => go.transform.localScale = With(go.transform.localScale, 1, y), to, F);

    /// <summary>Turns the Euler angles to the target, each axis on its own.</summary>
    public static LTDescr rotate(GameObject go, Vector3 to, float time) => Tween(go, time, () => go.transform.eulerAngles, v => go.transform.eulerAngles = v, to, V);
    public static LTDescr rotate(RectTransform rt, Vector3 to, float time) => rotate(rt.gameObject, to, time);
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) => Tween(go, time, () => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v, to, V);
    public static LTDescr rotateY(GameObject go, float to, float time) => RotateAxis(go, 1, to, time);
    public static LTDescr rotateZ(GameObject go, float to, float time) => RotateAxis(go, 2, to, time);
    static LTDescr RotateAxis(GameObject go, int axis, float to, float time) =>
        Tween(go, time, () => Of(go.transform.localEulerAngles, axis), a => go.transform.localEulerAngles = With(go.transform.localEulerAngles, axis, a), to, F);
    /// <summary>Turns by the given degrees about the axis (in the parent's space, or the object's own for rotateAroundLocal).</summary>
    public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time) => RotateBy(go, axis, degrees, time, false);
    public static LTDescr rotateAround(RectTransform rt, Vector3 axis, float degrees, float time) => RotateBy(rt.gameObject, axis, degrees, time, false);
    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time) => RotateBy(go, axis, degrees, time, true);
    static LTDescr RotateBy(GameObject go, Vector3 axis, float degrees, float time, bool local)
    {
        Quaternion from = Quaternion.identity;
        return Add(go, time, () => from = go.transform.localRotation, e =>
        {
            Quaternion by = Quaternion.AngleAxis(degrees * e, axis);
            go.transform.localRotation = local ? from * by : by * from;
        });
    }

    /// <summary>The alpha of the object's sprites, UI graphics and canvas group, children included.</summary>
    public static LTDescr alpha(GameObject go, float to, float time) => Tween(go, time, () => GetColor(go).a, a => ForColors(go, c => { c.a = a; return c; }), to, F);
    public static LTDescr alpha(RectTransform rt, float to, float time) => alpha(rt.gameObject, to, time);
    public static LTDescr color(GameObject go, Color to, float time) => Tween(go, time, () => GetColor(go), c => ForColors(go, _ => c), to, C);
    public static LTDescr color(RectTransform rt, Color to, float time) => color(rt.gameObject, to, time);
    static Color GetColor(GameObject go)
    {
        var sr = go.GetComponent<SpriteRenderer>(); if (sr) return sr.color;
        var g = go.GetComponent<Graphic>(); if (g) return g.color;
        var cg = go.GetComponent<CanvasGroup>(); return cg ? new Color(1, 1, 1, cg.alpha) : Color.white;
    }
    static void ForColors(GameObject go, Func<Color, Color> change)
    {
        foreach (var sr in go.GetComponentsInChildren<SpriteRenderer>(true)) sr.color = change(sr.color);
        foreach (var g in go.GetComponentsInChildren<Graphic>(true)) g.color = change(g.color);
        var cg = go.GetComponent<CanvasGroup>(); if (cg) cg.alpha = change(new Color(1, 1, 1, cg.alpha)).a;
    }

    /// <summary>A plain value from one number to another, handed to setOnUpdate.</summary>
    public static LTDescr value(GameObject go, float from, float to, float time) { var d = Add(go, time, null, null); d.valueRange = (from, to); return d; }
    public static LTDescr value(float from, float to, float time) => value(null, from, to, time);
    public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time) => Add(go, time, null, e => callback(F(from, to, e)));
    public static LTDescr value(GameObject go, Action<Color> callback, Color from, Color to, float time) => Add(go, time, null, e => callback(C(from, to, e)));
    public static LTDescr delayedCall(float delay, Action callback) => Add(null, delay, null, null).setOnComplete(callback);
    public static LTDescr delayedCall(GameObject go, float delay, Action callback) => Add(go, delay, null, null).setOnComplete(callback);

    public static LTSeq sequence(bool initSequence = true) => new LTSeq();

    public static void cancel(GameObject go) => tweens.RemoveAll(t => t.target == go);
    public static void cancel(GameObject go, bool callOnComplete) => Cancel(tweens.Where(t => t.target == go).ToList(), callOnComplete);
    public static void cancel(RectTransform rt) => cancel(rt.gameObject);
    public static void cancel(int id) => tweens.RemoveAll(t => t.id == id);
    public static void cancel(int id, bool callOnComplete) => Cancel(tweens.Where(t => t.id == id).ToList(), callOnComplete);
    static void Cancel(List<LTDescr> list, bool callOnComplete)
    {
        foreach (var t in list) { tweens.Remove(t); if (callOnComplete) t.onComplete?.Invoke(); }
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanAlpha(this CanvasGroup group, float to, float time) =>
        LeanTween.Tween(group.gameObject, time, () => group.alpha, a => group.alpha = a, to, (a, b, e) => a + (b - a) * e);
    public static LTDescr LeanAlphaText(this TMP_Text text, float to, float time) =>
        LeanTween.Tween(text.gameObject, time, () => text.alpha, a => text.alpha = a, to, (a, b, e) => a + (b - a) * e);
}
