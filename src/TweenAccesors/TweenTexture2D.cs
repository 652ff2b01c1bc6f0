using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Toy_Blast;

namespace TweenAccesors
{
    /// <summary>
    /// A tweenable sprite: a texture, optionally one frame of a sprite sheet named in
    /// GamePlay._sprites, with its own position, scale, rotation, colour and transparency.
    /// Tweened through SpriteAccessor.
    /// </summary>
    public class TweenTexture2D
    {
        public enum Tweens
        {
            POS_XY = 1,
            SCALE_XY = 3
        }

        public Texture2D _image;
        public float _final_scale;

        Vector2 position;
        Vector2 scale;
        float rotation;
        Color color;
        internal float transparency = 1f;
        // The frame is looked up when drawn, so the name may be set after construction
        // (ShowPoints passes "" and names each digit just before drawing it).
        string imageName;

        public TweenTexture2D(Texture2D image, Vector2 position, Vector2 scale, float rotation, Color color)
        {
            _image = image;
            this.position = position;
            this.scale = scale;
            this.rotation = rotation;
            this.color = color;
        }

        public TweenTexture2D(Texture2D image, Vector2 position, Vector2 scale, float rotation, Color color, string imageName)
            : this(image, position, scale, rotation, color)
        {
            this.imageName = imageName;
        }

        public void SetImagename(string imageName)
        {
            this.imageName = imageName;
        }

        public Rectangle? getSource()
        {
            return GamePlay._sprites[imageName]._source;
        }

        public Vector2 getCenter()
        {
            return GamePlay._sprites[imageName].center;
        }

        /// <summary>The frame's own rotation in the sheet; getRotation is the sprite's.</summary>
        public float getAngle()
        {
            return GamePlay._sprites[imageName].angle;
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public void setPosition(float x, float y)
        {
            position = new Vector2(x, y);
        }

        public void setPosition(Vector2 position)
        {
            this.position = position;
        }

        public Vector2 getScale()
        {
            return scale;
        }

        public void setScale(float x, float y)
        {
            scale = new Vector2(x, y);
        }

        public float getRotation()
        {
            return rotation;
        }

        public void setRotation(float rotation)
        {
            this.rotation = rotation;
        }

        /// <summary>The colour faded by the transparency.</summary>
        public Color getColor()
        {
            return color * transparency;
        }

        public void setTransparency(float alpha)
        {
            transparency = alpha;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_image, position, getSource(), getColor(), getAngle() + rotation, getCenter(), scale, SpriteEffects.None, 0f);
        }
    }
}
