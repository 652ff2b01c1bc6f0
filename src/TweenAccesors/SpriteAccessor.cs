/*
 * Lets the tween engine animate a TweenTexture2D. getValues copies the sprite's current values for
 * one tween type into returnValues and returns how many it wrote. The engine interpolates that
 * many values, and setValues writes each step back through the sprite's setters. The two methods
 * must agree on the type numbers and how many values each has.
 */
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>
    /// Tween types of a TweenTexture2D: 1 position (x, y), 3 scale (x, y), 4 rotation,
    /// 5 transparency.
    /// </summary>
    public class SpriteAccessor : TweenAccessor
    {
        public int getValues(object target, int tweenType, float[] returnValues)
        {
            TweenTexture2D sprite = (TweenTexture2D)target;
            switch (tweenType)
            {
                case 1:
                    returnValues[0] = sprite.getPosition().X;
                    returnValues[1] = sprite.getPosition().Y;
                    return 2;
                case 3:
                    returnValues[0] = sprite.getScale().X;
                    returnValues[1] = sprite.getScale().Y;
                    return 2;
                case 4:
                    returnValues[0] = sprite.getRotation();
                    return 1;
                // Reads the raw alpha field rather than getColor, so the tween runs over the
                // transparency alone; getColor applies it to the colour when drawn.
                case 5:
                    returnValues[0] = sprite.transparency;
                    return 1;
            }
            // Types 0 and 2, or any other unlisted number, report 0 values, and setValues ignores
            // them too, so the sprite stays as it was.
            return 0;
        }

        public void setValues(object target, int tweenType, float[] newValues)
        {
            TweenTexture2D sprite = (TweenTexture2D)target;
            switch (tweenType)
            {
                case 1:
                    sprite.setPosition(newValues[0], newValues[1]);
                    break;
                case 3:
                    sprite.setScale(newValues[0], newValues[1]);
                    break;
                case 4:
                    sprite.setRotation(newValues[0]);
                    break;
                case 5:
                    sprite.setTransparency(newValues[0]);
                    break;
            }
        }
    }
}
