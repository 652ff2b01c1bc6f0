using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Fits a fixed virtual resolution into the window: scaled by one factor on both axes, centred,
    /// with black bars (the letterbox) along the sides left over.
    /// </summary>
    public class BoxingViewportAdapter
    {
        private readonly GraphicsDevice _graphicsDevice;

        public int VirtualWidth { get; private set; }
        public int VirtualHeight { get; private set; }

        public BoxingViewportAdapter(GameWindow window, GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight)
        {
            _graphicsDevice = graphicsDevice;
            VirtualWidth = virtualWidth;
            VirtualHeight = virtualHeight;
            Reset();
        }

        /// <summary>
        /// The boxed part of the back buffer the world is drawn into.
        /// </summary>
        public Viewport Viewport
        {
            get { return _graphicsDevice.Viewport; }
        }

        /// <summary>
        /// Sets the device viewport to the largest box of the virtual aspect ratio that fits the
        /// back buffer, centred. The device puts its viewport back to the whole back buffer when
        /// the window or back buffer changes size, so the camera runs this before each frame.
        /// </summary>
        public void Reset()
        {
            PresentationParameters pp = _graphicsDevice.PresentationParameters;
            float scale = Math.Min((float)pp.BackBufferWidth / VirtualWidth, (float)pp.BackBufferHeight / VirtualHeight);
            int width = (int)(VirtualWidth * scale + 0.5f);
            int height = (int)(VirtualHeight * scale + 0.5f);
            _graphicsDevice.Viewport = new Viewport((pp.BackBufferWidth - width) / 2, (pp.BackBufferHeight - height) / 2, width, height);
        }

        /// <summary>
        /// Virtual units to viewport pixels.
        /// </summary>
        public Matrix GetScaleMatrix()
        {
            return Matrix.CreateScale((float)Viewport.Width / VirtualWidth, (float)Viewport.Height / VirtualHeight, 1f);
        }

        /// <summary>
        /// A back-buffer pixel (a touch) to a pixel of the boxed viewport.
        /// </summary>
        public Vector2 PointToViewport(Vector2 screenPosition)
        {
            return new Vector2(screenPosition.X - Viewport.X, screenPosition.Y - Viewport.Y);
        }
    }
}
