using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Engine
{
    /// <summary>
    /// A 2D picture on the screen. Every image is kept in one list and DrawAll draws the visible
    /// ones. Positions and scales are given in the default screen frame and stretched to the real
    /// screen.
    /// </summary>
    public class Image
    {
        private static List<Image> images = new List<Image>();
        private static Vector2 screenRes = new Vector2(1024, 768);
        public static Vector2 DefaultScreenRes = new Vector2(1024, 768);

        private Texture2D texture;
        private Vector2 position;
        private Vector2 scale = Vector2.One;
        private Vector2 handle;
        private bool hidden;

        public Image(ContentManager content, string asset)
        {
            texture = content.Load<Texture2D>(asset);
            images.Add(this);
        }

        public void Position(Vector2 position_)
        {
            position = position_;
        }

        public void SetScale(Vector2 scale_)
        {
            scale = scale_;
        }

        /// <summary>
        /// The image is then placed and scaled around its centre instead of its top left corner.
        /// </summary>
        public void CenterHandle()
        {
            handle = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        public void Hide()
        {
            hidden = true;
        }

        public void Show()
        {
            hidden = false;
        }

        public static void SetScreenRes(GraphicsDeviceManager graphics)
        {
            screenRes = new Vector2(graphics.GraphicsDevice.PresentationParameters.BackBufferWidth,
                graphics.GraphicsDevice.PresentationParameters.BackBufferHeight);
        }

        public static void SetDefaultScreenRes(int width, int height)
        {
            DefaultScreenRes = new Vector2(width, height);
        }

        /// <summary>
        /// How much the default frame is stretched to fill the screen.
        /// </summary>
        public static Vector2 ScreenScale()
        {
            return screenRes / DefaultScreenRes;
        }

        public static void DrawAll(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            foreach (Image image in images)
            {
                if (!image.hidden)
                    spriteBatch.Draw(image.texture, image.position * ScreenScale(), null, Color.White, 0,
                        image.handle, image.scale * ScreenScale(), SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }

    /// <summary>
    /// Writes text on the screen with the game's font, placed like an Image.
    /// </summary>
    public static class Text
    {
        private static SpriteFont font;
        private static SpriteBatch spriteBatch;
        private static Color color = Color.White;

        public static void CreateFont(ContentManager content, GraphicsDevice device, string asset)
        {
            font = content.Load<SpriteFont>(asset);
            spriteBatch = new SpriteBatch(device);
        }

        /// <summary>
        /// Sets the font's default colour.
        /// </summary>
        public static void SetColor(Color color_)
        {
            color = color_;
        }

        public static void Write(float x, float y, string text, Color color, float scale)
        {
            Write(x, y, text, color, scale, false);
        }

        /// <summary>
        /// With shadow set, a black copy is drawn first a little down and to the right, so the text
        /// reads on a light background too.
        /// </summary>
        public static void Write(float x, float y, string text, Color color, float scale, bool shadow)
        {
            Vector2 position = new Vector2(x, y) * Image.ScreenScale();
            Vector2 size = new Vector2(scale) * Image.ScreenScale();
            spriteBatch.Begin();
            if (shadow)
                spriteBatch.DrawString(font, text, position + new Vector2(2), Color.Black, 0, Vector2.Zero, size, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position, color, 0, Vector2.Zero, size, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
