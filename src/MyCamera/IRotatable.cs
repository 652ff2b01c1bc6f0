/*
 * Contract for objects whose rotation value can be both read and set.
 */
using Microsoft.Xna.Framework;

namespace MyCamera
{
    public interface IRotatable
    {
        float Rotation { get; set; }
    }
}
