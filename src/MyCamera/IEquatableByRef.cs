/*
 * Equality test that takes the other value by reference rather than as a copy.
 */
using Microsoft.Xna.Framework;

namespace MyCamera
{
    public interface IEquatableByRef<T>
    {
        bool Equals(ref T other);
    }
}
