using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Spine;

namespace Penguin_Rescue
{
    /// <summary>
    /// A Spine skeleton from Toy_Blast.GamePlay.Instance._skeletonData playing one animation, given
    /// by its track and its index in the skeleton's animations; the level page's free-coins video
    /// icon.
    /// </summary>
    class SpineAnimation
    {
        Skeleton skeleton;
        AnimationState state;
        Vector2 _position;

        public SpineAnimation(Vector2 position, string name, int trackIndex, int animationIndex, bool loop)
        {
            _position = position;
            skeleton = new Skeleton(Toy_Blast.GamePlay.Instance._skeletonData[name]);
            state = new AnimationState(new AnimationStateData(skeleton.Data));
            state.SetAnimation(trackIndex, state.Data.SkeletonData.Animations.Items[animationIndex], loop);
        }

        public void UpdatePosition(GameTime gameTime)
        {
            skeleton.X = _position.X;
            skeleton.Y = _position.Y;
            state.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, ScreenManager screenManager, Vector2 position)
        {
            _position = position;
            skeleton.X = position.X;
            skeleton.Y = position.Y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();

            // The skeleton renderer uses its own batch, so the caller's open sprite batch is ended
            // and reopened with the camera's view.
            spriteBatch.End();
            screenManager.skeletonRenderer.Begin();
            screenManager.skeletonRenderer.Draw(skeleton);
            screenManager.skeletonRenderer.End();
            spriteBatch.Begin(transformMatrix: screenManager._camera.GetViewMatrix(Vector2.Zero));
        }
    }
}
