using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Spine;

namespace Toy_Blast
{
    /// <summary>
    /// Plays one Spine skeleton taken from GamePlay.Instance._skeletonData. The menu logo is made by
    /// name and drawn where its caller says; the board's effects (timer-bomb moves, ticks) are made
    /// at a position with one animation that plays once, after which is_finished is set so that
    /// GamePlay drops them from _listOfSpineAnimations.
    /// </summary>
    class SpineAnimation
    {
        Skeleton skeleton;
        AnimationState state;
        Vector2 _position;
        bool _loop;
        public bool is_finished;

        public SpineAnimation(string name, bool loop)
        {
            _loop = loop;
            LoadSpine(name);
        }

        public SpineAnimation(Vector2 position, string skeletonName, string animationName)
        {
            _position = position;
            LoadSpine(skeletonName);
            state.SetAnimation(0, animationName, false);
        }

        private void LoadSpine(string name)
        {
            skeleton = new Skeleton(GamePlay.Instance._skeletonData[name]);
            state = new AnimationState(new AnimationStateData(skeleton.Data));
            state.Complete += State_Complete;
        }

        private void State_Complete(TrackEntry trackEntry)
        {
            // A one-shot animation of an instance not made to loop ends it.
            if (!_loop && !trackEntry.Loop)
            {
                is_finished = true;
            }
        }

        /// <summary>
        /// Starts the skeleton's first animation.
        /// </summary>
        public void Initialize(bool loop)
        {
            SetAnimation(0, loop);
        }

        public void SetAnimation(int index, bool loop)
        {
            is_finished = false;
            state.ClearTracks();
            state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[index], loop);
        }

        public void Update(GameTime gameTime)
        {
            state.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Plays at half speed.
        /// </summary>
        public void UpdateSlow(GameTime gameTime)
        {
            state.Update((float)gameTime.ElapsedGameTime.TotalSeconds / 2f);
        }

        public void Draw(SpriteBatch spriteBatch, ScreenManager screenManager)
        {
            Draw(spriteBatch, screenManager, _position);
        }

        public void Draw(SpriteBatch spriteBatch, ScreenManager screenManager, Vector2 position)
        {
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
