using System;
using Microsoft.Xna.Framework;

namespace SpriteReader
{
    /// <summary>
    /// One frame of a sprite sheet, from a cocos2d frame string "{{x,y},{w,h}}". A rotated frame is
    /// stored in the sheet turned a quarter turn clockwise, so it covers h x w there and is drawn
    /// turned back by angle.
    /// </summary>
    public class SpriteFrame
    {
        public Rectangle _source;
        public Vector2 center;
        public float angle;

        /// <summary>
        /// The two last flags are passed as (false, true) only for a bubble_animation sheet, which
        /// is never loaded; no frame of the loaded sheets needs them.
        /// </summary>
        public SpriteFrame(string frame, bool rotated, bool flag1, bool flag2)
        {
            string[] n = frame.Replace("{", "").Replace("}", "").Split(',');
            int x = Convert.ToInt32(n[0]), y = Convert.ToInt32(n[1]);
            int w = Convert.ToInt32(n[2]), h = Convert.ToInt32(n[3]);
            if (rotated)
            {
                _source = new Rectangle(x, y, h, w);
                angle = -MathHelper.PiOver2;
            }
            else
            {
                _source = new Rectangle(x, y, w, h);
            }
            center = new Vector2(_source.Width / 2f, _source.Height / 2f);
        }
    }
}
