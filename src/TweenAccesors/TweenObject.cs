using Microsoft.Xna.Framework;
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>
    /// A plain tween target: a screen offset (Location) and the easing its next tween uses.
    /// Tweened through Vector2Accessor.
    /// </summary>
    public class TweenObject
    {
        public Vector2 Location;
        public TweenEquation Equation;
    }
}
