/*
 * Contract for objects whose 2D position can be both read and set.
 */
using Microsoft.Xna.Framework;

namespace MyCamera
{
    public interface IMovable
    {
        Vector2 Position { get; set; }
    }
}
