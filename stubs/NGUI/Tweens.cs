// Stand-in for NGUI's tweens and EventDelegate. While enabled, a tween moves toward its end each
// frame over game time and applies its value; at the end it disables itself and runs onFinished.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    internal readonly object target;
    readonly MethodInfo method;
    readonly object[] parameters;

    public EventDelegate(Callback call) : this(call.Target, call.Method, null) { }

    /// <summary>As NGUI's inspector wires a button: a method of a script, with its arguments.</summary>
    public EventDelegate(MonoBehaviour target, string methodName, params object[] arguments)
        : this(target, target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), arguments) { }

    EventDelegate(object target, MethodInfo method, object[] parameters)
    {
        if (method == null) throw new ArgumentException("no such method");
        this.target = target;
        this.method = method;
        this.parameters = parameters != null && parameters.Length > 0 ? parameters : null;
    }

    internal EventDelegate Retarget(object newTarget)
    {
        return new EventDelegate(newTarget, method, parameters);
    }

    bool Same(Callback call)
    {
        return target == call.Target && method == call.Method;
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Any(d => d.Same(callback))) list.Add(new EventDelegate(callback));
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(d => d.Same(callback)) > 0;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList())
        {
            try
            {
                d.method.Invoke(d.target, d.parameters);
            }
            catch (TargetInvocationException e)
            {
                Driver.Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + d.method.Name + ")");
            }
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    bool forward = true;

    protected abstract void Apply(float t);

    void Update()
    {
        // Moves linearly with Time.deltaTime and plays once; NGUI's UITweener also offers a delay,
        // an animation curve, Loop and PingPong styles and a choice to ignore time scale, none of
        // which this stub has.
        factor += (forward ? 1 : -1) * (duration > 0 ? Time.deltaTime / duration : 1);
        bool done = forward ? factor >= 1 - 1e-4f : factor <= 1e-4f;
        if (done) factor = forward ? 1 : 0;
        Apply(factor);
        if (!done) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void PlayForward()
    {
        forward = true;
        enabled = true;
    }

    public void PlayReverse()
    {
        forward = false;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = forward ? 0 : 1;
        Apply(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) { transform.localPosition = from + (to - from) * t; }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);
    protected override void Apply(float t) { transform.localScale = from + (to - from) * t; }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    public float value { get; private set; }
    /// <summary>
    /// This stub only stores the value, while NGUI's TweenAlpha sets the alpha of the widget or
    /// panel it sits on.
    /// </summary>
    protected override void Apply(float t) { value = from + (to - from) * t; }
}
