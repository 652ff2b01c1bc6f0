// Stand-in for MonoGame.Extended's bitmap fonts (not served by any registry): a BitmapFont that
// wraps a MonoGame SpriteFont, its content reader, MeasureString and SpriteBatch.DrawString, as
// the coin shop draws its prices with them.
// Content.Load<BitmapFont>("shop") reads Content/shop.xnb: a SpriteFont .xnb whose first type
// reader is named "MonoGame.Extended.BitmapFonts.BitmapFontReader, Toy_Blast" instead of
// MonoGame's SpriteFontReader; the rest of the file is the SpriteFont as the content pipeline
// writes it.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGame.Extended.BitmapFonts
{
    public class BitmapFont
    {
        public SpriteFont SpriteFont { get; }

        public BitmapFont(SpriteFont spriteFont)
        {
            SpriteFont = spriteFont;
        }

        public Size2 MeasureString(string text)
        {
            Vector2 size = SpriteFont.MeasureString(text);
            return new Size2(size.X, size.Y);
        }
    }

    public static class BitmapFontExtensions
    {
        public static void DrawString(this SpriteBatch spriteBatch, BitmapFont bitmapFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effect, float layerDepth)
        {
            spriteBatch.DrawString(bitmapFont.SpriteFont, text, position, color, rotation, origin, scale, effect, layerDepth);
        }
    }

    /// <summary>
    /// Reads a SpriteFont's content (texture, glyph bounds, cropping, characters, line spacing,
    /// spacing, kerning, default character) and wraps it.
    /// </summary>
    public class BitmapFontReader : ContentTypeReader<BitmapFont>
    {
        protected override BitmapFont Read(ContentReader input, BitmapFont existingInstance)
        {
            Texture2D texture = input.ReadObject<Texture2D>();
            List<Rectangle> glyphs = input.ReadObject<List<Rectangle>>();
            List<Rectangle> cropping = input.ReadObject<List<Rectangle>>();
            List<char> characters = input.ReadObject<List<char>>();
            int lineSpacing = input.ReadInt32();
            float spacing = input.ReadSingle();
            List<Vector3> kerning = input.ReadObject<List<Vector3>>();
            char? defaultCharacter = null;
            if (input.ReadBoolean())
            {
                defaultCharacter = input.ReadChar();
            }
            return new BitmapFont(new SpriteFont(texture, glyphs, cropping, characters, lineSpacing, spacing, kerning, defaultCharacter));
        }
    }
}
