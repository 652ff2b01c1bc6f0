namespace TweenAccesors
{
    // Names for the tween-type numbers of Vector2Accessor (TweenObject) and SpriteAccessor
    // (TweenTexture2D). Callers cast them to int; each member has the number of the type it
    // drives.

    public enum EnumTweenObject
    {
        Location = 0
    }

    public enum EnumTweenTexture2D
    {
        SCALE = 3
    }

    public enum AccessorType
    {
        XY = 1,
        SCALE_XY = 3
    }

    public enum STWeenParam
    {
        SCALE = 3
    }

    public static class TweenTools
    {
        public enum FLOAT_PROPERTIES
        {
            // ShowPoints' zig-zag path: the position.
            POSE = 1
        }

        public enum MOTION_PROPERTIES
        {
            // Rotor's bounce on a TweenObject: Location.Y.
            CUSTOM = 1
        }

        public enum VALUE_PROPERTIES
        {
            // ShowPoints' first step takes its digits from scale 0 to 0.45 (x, y): the scale.
            COLOR = 3,
            TRANSPARENCY = 5
        }
    }
}
