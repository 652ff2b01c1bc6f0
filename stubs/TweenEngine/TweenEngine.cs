// Stand-in for the Universal Tween Engine's C# port (namespace TweenEngine; not served by any registry):
// tweens of an object's values through a registered accessor, timelines (sequences and parallels,
// nested), delays, repeats, waypoints, easing equations, completion callbacks and a manager that
// advances them by seconds and kills them by target. A finished tween leaves exact target values.
using System;
using System.Collections.Generic;

namespace TweenEngine
{
    /// <summary>
    /// Reads and writes the values of one tween type of a target. getValues returns how many
    /// values the type has.
    /// </summary>
    public interface TweenAccessor
    {
        int getValues(object target, int tweenType, float[] returnValues);
        void setValues(object target, int tweenType, float[] newValues);
    }

    public interface TweenCallback
    {
        /// <summary>
        /// The real engine's TweenCallback also defines public event constants (begin, start, end,
        /// complete and their back variants) and lets setCallbackTriggers choose which ones reach
        /// onEvent. This stub has neither, and onEvent only ever receives its own completion code.
        /// </summary>
        void onEvent(int type, BaseTween source);
    }

    public abstract class BaseTween
    {
        // The only event raised: the tween or timeline has run to its end.
        internal const int COMPLETE = 1;

        internal float delay;
        internal int repeatCount;
        internal float repeatDelay;
        internal bool yoyo;
        internal TweenCallback callback;
        internal bool finished;
        internal float elapsed;

        int iteration;
        bool begun;

        /// <summary>Length of one iteration, without delay and repeats.</summary>
        internal abstract float Duration { get; }

        internal float FullDuration
        {
            get { return delay + Duration * (repeatCount + 1) + repeatDelay * repeatCount; }
        }

        internal abstract void Begin(int iteration);
        internal abstract void Render(float time, bool reversed);
        internal abstract bool ContainsTarget(object target);

        internal virtual void Reset()
        {
            finished = false;
            iteration = 0;
            begun = false;
        }

        /// <summary>
        /// Moves forward to time t (seconds since start, delay included). Each iteration that is
        /// passed is rendered at its end, so the values land exactly on its end values.
        /// </summary>
        internal void AdvanceTo(float t)
        {
            if (finished)
            {
                return;
            }
            float local = t - delay;
            if (local < 0)
            {
                return;
            }
            while (true)
            {
                if (!begun)
                {
                    Begin(iteration);
                    begun = true;
                }
                float time = local - iteration * (Duration + repeatDelay);
                bool reversed = yoyo && iteration % 2 == 1;
                if (time < Duration)
                {
                    Render(time, reversed);
                    return;
                }
                Render(Duration, reversed);
                if (iteration >= repeatCount)
                {
                    finished = true;
                    if (callback != null)
                    {
                        callback.onEvent(COMPLETE, this);
                    }
                    return;
                }
                if (time < Duration + repeatDelay)
                {
                    return;
                }
                iteration++;
                begun = false;
            }
        }
    }

    public abstract class BaseTween<T> : BaseTween where T : BaseTween<T>
    {
        public T Delay(float delay)
        {
            this.delay = delay;
            return (T)this;
        }

        public T repeat(int count, float delay)
        {
            repeatCount = count;
            repeatDelay = delay;
            return (T)this;
        }

        public T start(TweenManager manager)
        {
            manager.add(this);
            return (T)this;
        }

        public T setCallback(TweenCallback callback)
        {
            this.callback = callback;
            return (T)this;
        }
    }

    public sealed class Tween : BaseTween<Tween>
    {
        // Enough values for every tween type of the project's accessors.
        const int MaxValues = 4;

        static readonly Dictionary<Type, TweenAccessor> accessors = new Dictionary<Type, TweenAccessor>();
        static int waypointsLimit;

        object targetObject;
        int type;
        float duration;
        TweenEquation equation = TweenEquations.easeNone;
        TweenAccessor accessor;
        int count;
        bool relative;
        /// <summary>
        /// The value arrays are fixed at four entries here. The real engine sizes them from a
        /// combined-attributes limit that defaults to 3 and is changed with
        /// Tween.setCombinedAttributesLimit, which this stub lacks.
        /// </summary>
        readonly float[] startValues = new float[MaxValues];
        readonly float[] targetValues = new float[MaxValues];
        readonly float[] values = new float[MaxValues];
        float[] waypoints;
        int waypointsCount;
        bool initialized;

        public static void registerAccessor(Type someClass, TweenAccessor defaultAccessor)
        {
            accessors[someClass] = defaultAccessor;
        }

        public static void setWaypointsLimit(int limit)
        {
            waypointsLimit = limit;
        }

        /// <summary>
        /// The real engine takes tweens from an internal pool and returns them once they finish or
        /// are killed. This stub allocates a new Tween on every call and never reuses it.
        /// </summary>
        public static Tween to(object target, int tweenType, float duration)
        {
            Tween tween = new Tween();
            tween.targetObject = target;
            tween.type = tweenType;
            tween.duration = duration;
            // Only the exact runtime type is looked up, so a target whose own type was not
            // registered throws KeyNotFoundException here. The real engine also searches the
            // target's base types before failing.
            tween.accessor = accessors[target.GetType()];
            tween.waypoints = new float[waypointsLimit * MaxValues];
            return tween;
        }

        public Tween target(float targetValue)
        {
            targetValues[0] = targetValue;
            return this;
        }

        public Tween target(float targetValue1, float targetValue2)
        {
            targetValues[0] = targetValue1;
            targetValues[1] = targetValue2;
            return this;
        }

        public Tween targetRelative(float targetValue)
        {
            relative = true;
            targetValues[0] = targetValue;
            return this;
        }

        public Tween ease(TweenEquation easeEquation)
        {
            equation = easeEquation;
            return this;
        }

        public Tween waypoint(float targetValue1, float targetValue2)
        {
            waypoints[waypointsCount * MaxValues] = targetValue1;
            waypoints[waypointsCount * MaxValues + 1] = targetValue2;
            waypointsCount++;
            return this;
        }

        public Tween repeatYoyo(int count, float delay)
        {
            repeat(count, delay);
            yoyo = true;
            return this;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override bool ContainsTarget(object target)
        {
            return targetObject == target;
        }

        /// <summary>
        /// The start values are read when the tween first begins (after its delay), so a tween
        /// later in a sequence starts from where the earlier ones left the target.
        /// </summary>
        internal override void Begin(int iteration)
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            count = accessor.getValues(targetObject, type, startValues);
            if (relative)
            {
                for (int i = 0; i < count; i++)
                {
                    targetValues[i] += startValues[i];
                }
            }
        }

        internal override void Render(float time, bool reversed)
        {
            if (time >= duration)
            {
                Array.Copy(reversed ? startValues : targetValues, values, count);
            }
            else
            {
                float t = equation.compute(reversed ? 1 - time / duration : time / duration);
                for (int i = 0; i < count; i++)
                {
                    values[i] = waypointsCount == 0 ? startValues[i] + (targetValues[i] - startValues[i]) * t : PathValue(i, t);
                }
            }
            accessor.setValues(targetObject, type, values);
        }

        /// <summary>
        /// Catmull-Rom path through start, the waypoints and target, for value i at t in 0..1.
        /// </summary>
        float PathValue(int i, float t)
        {
            int last = waypointsCount + 1;
            float u = t * last;
            int segment = Math.Clamp((int)Math.Floor(u), 0, last - 1);
            float f = u - segment;
            float p0 = Point(i, Math.Max(segment - 1, 0));
            float p1 = Point(i, segment);
            float p2 = Point(i, segment + 1);
            float p3 = Point(i, Math.Min(segment + 2, last));
            return 0.5f * (2 * p1 + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * f * f + (3 * p1 - p0 - 3 * p2 + p3) * f * f * f);
        }

        float Point(int i, int index)
        {
            if (index == 0)
            {
                return startValues[i];
            }
            if (index == waypointsCount + 1)
            {
                return targetValues[i];
            }
            return waypoints[(index - 1) * MaxValues + i];
        }
    }

    public sealed class Timeline : BaseTween<Timeline>
    {
        readonly List<BaseTween> children = new List<BaseTween>();
        readonly bool sequence;
        Timeline parent;
        Timeline current;

        Timeline(bool sequence)
        {
            this.sequence = sequence;
            current = this;
        }

        public static Timeline createSequence()
        {
            return new Timeline(true);
        }

        public static Timeline createParallel()
        {
            return new Timeline(false);
        }

        public Timeline beginSequence()
        {
            return begin(new Timeline(true));
        }

        public Timeline beginParallel()
        {
            return begin(new Timeline(false));
        }

        Timeline begin(Timeline child)
        {
            child.parent = current;
            current.children.Add(child);
            current = child;
            return this;
        }

        public Timeline end()
        {
            current = current.parent;
            return this;
        }

        public Timeline push(Tween tween)
        {
            current.children.Add(tween);
            return this;
        }

        internal override float Duration
        {
            get
            {
                float duration = 0;
                foreach (BaseTween child in children)
                {
                    duration = sequence ? duration + child.FullDuration : Math.Max(duration, child.FullDuration);
                }
                return duration;
            }
        }

        internal override bool ContainsTarget(object target)
        {
            return children.Exists(child => child.ContainsTarget(target));
        }

        /// <summary>A repeat plays the children again from the start values they first read.</summary>
        internal override void Begin(int iteration)
        {
            if (iteration > 0)
            {
                foreach (BaseTween child in children)
                {
                    child.Reset();
                }
            }
        }

        internal override void Reset()
        {
            base.Reset();
            foreach (BaseTween child in children)
            {
                child.Reset();
            }
        }

        /// <summary>
        /// A sequence runs a child only once the one before it has finished. At the end of the
        /// timeline every child is run to its end.
        /// </summary>
        internal override void Render(float time, bool reversed)
        {
            bool atEnd = time >= Duration;
            float offset = 0;
            foreach (BaseTween child in children)
            {
                child.AdvanceTo(atEnd ? float.PositiveInfinity : time - offset);
                if (sequence)
                {
                    if (!child.finished)
                    {
                        return;
                    }
                    offset += child.FullDuration;
                }
            }
        }
    }

    public class TweenManager
    {
        readonly List<BaseTween> objects = new List<BaseTween>();

        internal void add(BaseTween tween)
        {
            objects.Add(tween);
        }

        public void update(float delta)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                objects[i].elapsed += delta;
                objects[i].AdvanceTo(objects[i].elapsed);
            }
            objects.RemoveAll(tween => tween.finished);
        }

        /// <summary>Stops, without completing, every tween and timeline that drives target.</summary>
        public void killTarget(object target)
        {
            objects.RemoveAll(tween => tween.ContainsTarget(target));
        }
    }

    public class TweenEquation
    {
        readonly Func<float, float> equation;

        internal TweenEquation(Func<float, float> equation)
        {
            this.equation = equation;
        }

        internal float compute(float t)
        {
            return equation(t);
        }
    }

    /// <summary>Robert Penner's easing equations, t and result in 0..1 (Back and Elastic overshoot).</summary>
    public static class TweenEquations
    {
        const float Back = 1.70158f;

        public static readonly TweenEquation easeNone = new TweenEquation(t => t);

        public static readonly TweenEquation easeInBack = new TweenEquation(t => t * t * ((Back + 1) * t - Back));

        public static readonly TweenEquation easeOutBack = new TweenEquation(t => (t - 1) * (t - 1) * ((Back + 1) * (t - 1) + Back) + 1);

        public static readonly TweenEquation easeInSine = new TweenEquation(t => 1 - MathF.Cos(t * MathF.PI / 2));

        public static readonly TweenEquation easeOutBounce = new TweenEquation(OutBounce);

        public static readonly TweenEquation easeOutElastic = new TweenEquation(t => t == 0 || t == 1 ? t : MathF.Pow(2, -10 * t) * MathF.Sin((t - 0.075f) * 2 * MathF.PI / 0.3f) + 1);

        public static readonly TweenEquation easeInOutElastic = new TweenEquation(InOutElastic);

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        static float InOutElastic(float t)
        {
            if (t == 0 || t == 1)
            {
                return t;
            }
            // Period 0.45 (0.3 * 1.5), amplitude 1.
            t = t * 2 - 1;
            float wave = MathF.Sin((t - 0.1125f) * 2 * MathF.PI / 0.45f);
            return t < 0 ? -0.5f * MathF.Pow(2, 10 * t) * wave : 0.5f * MathF.Pow(2, -10 * t) * wave + 1;
        }
    }
}
