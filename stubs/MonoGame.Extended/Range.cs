// Stand-in for MonoGame.Extended (not served by any registry): Range<T>, RandomExtensions.Next and
// Size2, the members LevelPage, MonoParticleEffect and BuyCoinsScreen call.
using System;

namespace MonoGame.Extended
{
    /// <summary>
    /// A closed pair of values, Min and Max. A single value converts to a range of that value only.
    /// </summary>
    public struct Range<T> where T : IComparable<T>
    {
        public T Min;
        public T Max;

        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        public static implicit operator Range<T>(T value)
        {
            return new Range<T>(value, value);
        }
    }

    public static class RandomExtensions
    {
        /// <summary>
        /// A value from Min up to but not including Max, as Random.Next(min, max); LevelPage uses
        /// it as a list index with Max = Count.
        /// </summary>
        public static int Next(this Random random, Range<int> range)
        {
            return random.Next(range.Min, range.Max);
        }

        internal static float NextSingle(this Random random, Range<float> range)
        {
            return range.Min + (float)random.NextDouble() * (range.Max - range.Min);
        }
    }

    /// <summary>
    /// A width and a height, as BitmapFont.MeasureString returns them.
    /// </summary>
    public struct Size2
    {
        public float Width;
        public float Height;

        public Size2(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }
}
