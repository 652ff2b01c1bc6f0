/*
 * Drives a Spine-animated character that walks sideways across the screen on a looping "walk"
 * animation. The constructor picks the direction from the start position and builds the skeleton.
 * Update moves it by a fixed step and advances the pose. Draw pauses the caller's SpriteBatch to
 * render the skeleton with the screen manager's renderer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Shared
{
    class PetRun : StaticThing
    {
        Spine.Skeleton skeleton;
        Spine.AnimationState state;

        string Toy_Name;
        bool isChangeAnimation = false;

        int[] _animation_index;
        Vector2 _position;

        string direction = "Left";

        float speed = 5f;
        public PetRun(string _toy_name,float x, float y)
        {
            this._position = new Vector2(x, y);
            this.Toy_Name = _toy_name;
           


            // A start in the left half of the screen walks right, with the skeleton flipped and
            // moved 50 pixels right; otherwise it keeps the default Left direction.
            bool isLeft = false;
            if (x < ScreenManager._instance.device_width / 2)
            {
                direction = "Right";
                 isLeft = true;
                this._position.X += 50;
            }

            LoadSpine(isLeft);
        }
        private void LoadSpine(bool isFlip)
        {
            skeleton = new Spine.Skeleton(Toy_Blast.GamePlay.Instance._skeletonData[Toy_Name]);


            skeleton.FlipX = isFlip;
          
            var stateData = new Spine.AnimationStateData(skeleton.Data);
            state = new Spine.AnimationState(stateData);
            state.Complete += State_Complete;//completedlisnter

            state.ClearTracks();

            state.SetAnimation(0, "walk",true);
        }
        private void State_Complete(Spine.TrackEntry trackEntry)
        {
        }
        public void Update(float dt,int remove)
        {

            if (direction == "Left")
            {
                // The step is a fixed amount per call, not scaled by dt, and is skipped once it
                // would cross the bound. From X = -97, a 5-pixel step would reach -102, so the
                // character stays at -97.
                if (_position.X - speed > -100)
                    _position.X -= speed;
                
            }
            else 
            {
                if( _position.X +speed < ScreenManager._instance.device_width + 100)
                    _position.X += speed;
            }
            skeleton.X = _position.X;
            skeleton.Y = _position.Y;
            // Dividing by 1000 implies dt arrives in milliseconds, since Spine's
            // AnimationState.Update takes seconds.
            state.Update(dt/1000f); // Update the animation time.
            state.Apply(skeleton); // Poses skeleton using current animations. This sets the bones' local SRT.
            skeleton.UpdateWorldTransform();


           

        }

        

        public void Draw(SpriteBatch spriteBatch, ScreenManager screenManager)
        {

            // The caller's SpriteBatch must already be begun. It is ended so the skeleton renderer
            // can draw, then restarted with the camera's view matrix.
            spriteBatch.End();
            screenManager.skeletonRenderer.Begin();
            screenManager.skeletonRenderer.Draw(skeleton);

         
            screenManager.skeletonRenderer.End();
            Matrix viewMatrix = screenManager._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
           

            spriteBatch.Begin(transformMatrix: viewMatrix);
        }

        
        void state_Complete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            // Only for the panda toy on track 1, this replaces all tracks with the skeleton's
            // second animation, played once.
            if (Toy_Name == "panda" && trackIndex == 1)
            {
                isChangeAnimation = false;
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[1], false);
            }
        }


    }
}
