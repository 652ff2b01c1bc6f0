// Stand-in for MonoGame.Extended (not served by any registry): TextureRegion2D, a texture and the
// part of it to draw, as the particle emitters take it.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGame.Extended.TextureAtlases
{
    public class TextureRegion2D
    {
        public Texture2D Texture { get; }
        public Rectangle Bounds { get; }

        /// <summary>
        /// The whole texture.
        /// </summary>
        public TextureRegion2D(Texture2D texture)
        {
            Texture = texture;
            Bounds = texture.Bounds;
        }
    }
}
