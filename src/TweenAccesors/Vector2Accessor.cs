/*
 * Lets the tween engine animate a TweenObject's Location. getValues fills returnValues with the
 * current coordinates for the chosen type and returns their count. setValues writes the engine's
 * in-between values back into the same coordinates.
 */
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>
    /// Tween types of a TweenObject: 0 its Location (x, y), 1 Location.Y alone (the slide-ins and
    /// the gift-box bob), 2 Location.X alone (the bowling board's sideways shake).
    /// </summary>
    public class Vector2Accessor : TweenAccessor
    {
        public int getValues(object target, int tweenType, float[] returnValues)
        {
            TweenObject tweenObject = (TweenObject)target;
            switch (tweenType)
            {
                case 0:
                    returnValues[0] = tweenObject.Location.X;
                    returnValues[1] = tweenObject.Location.Y;
                    return 2;
                // Types 1 and 2 drive one axis each, so an offset on the other axis, set
                // elsewhere, is kept while they run.
                case 1:
                    returnValues[0] = tweenObject.Location.Y;
                    return 1;
                case 2:
                    returnValues[0] = tweenObject.Location.X;
                    return 1;
            }
            // An unlisted type reports 0 values, and setValues then changes nothing.
            return 0;
        }

        public void setValues(object target, int tweenType, float[] newValues)
        {
            TweenObject tweenObject = (TweenObject)target;
            switch (tweenType)
            {
                case 0:
                    tweenObject.Location.X = newValues[0];
                    tweenObject.Location.Y = newValues[1];
                    break;
                case 1:
                    tweenObject.Location.Y = newValues[0];
                    break;
                case 2:
                    tweenObject.Location.X = newValues[0];
                    break;
            }
        }
    }
}
