/*
 * Gives derived classes helpers that fill a shared static Rectangle or Vector2 and return it. Both
 * are structs, so each caller gets its own copy of the current values.
 */
using Microsoft.Xna.Framework;

namespace Shared
{
    public class StaticThing
    {
        
        static Rectangle rect = new Rectangle(0, 0, 0, 0);
        static Vector2 vect = new Vector2(0, 0);
        

        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }
    }
}
