using Microsoft.Xna.Framework;
using MyCamera.ViewportAdapters;

namespace MyCamera
{
    /// <summary>
    /// 2-D camera over a virtual world shown through a boxing viewport adapter: the view matrix
    /// places the world in the letterboxed viewport, and ScreenToWorld maps a touch back to world
    /// units.
    /// </summary>
    public class Camera2D : IMovable, IRotatable
    {
        private readonly BoxingViewportAdapter _viewportAdapter;

        public Camera2D(BoxingViewportAdapter viewportAdapter)
        {
            _viewportAdapter = viewportAdapter;
            Zoom = 1f;
            Origin = new Vector2(viewportAdapter.VirtualWidth / 2f, viewportAdapter.VirtualHeight / 2f);
        }

        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public float Zoom { get; set; }

        /// <summary>
        /// The point rotation and zoom turn around: the middle of the virtual world.
        /// </summary>
        public Vector2 Origin { get; set; }

        /// <summary>
        /// parallaxFactor scales how far the position moves the view (Vector2.Zero pins it).
        /// </summary>
        public Matrix GetViewMatrix(Vector2 parallaxFactor)
        {
            _viewportAdapter.Reset();
            return Matrix.CreateTranslation(new Vector3(-Position * parallaxFactor, 0f)) *
                   Matrix.CreateTranslation(new Vector3(-Origin, 0f)) *
                   Matrix.CreateRotationZ(Rotation) *
                   Matrix.CreateScale(Zoom, Zoom, 1f) *
                   Matrix.CreateTranslation(new Vector3(Origin, 0f)) *
                   _viewportAdapter.GetScaleMatrix();
        }

        public Vector2 ScreenToWorld(Vector2 screenPosition)
        {
            return Vector2.Transform(_viewportAdapter.PointToViewport(screenPosition), Matrix.Invert(GetViewMatrix(Vector2.One)));
        }
    }
}
