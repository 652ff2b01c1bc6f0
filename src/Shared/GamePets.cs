/*
 * Plays a Spine skeleton animation for a named character and draws it between sprite batch passes.
 * The constructor marks the four helper characters as toys and gives them a set of one-shot
 * animations, then builds the skeleton and animation state and hooks a completion handler. For
 * toys, the completion handler loops the idle animation on track 0 for a random number of cycles
 * and then plays a random one-shot on track 1, going back to "idle" when that one finishes.
 * UpdateForPets must be called so that a new cycle count is picked after each one-shot. Update
 * advances the state, and each Draw poses the skeleton at the given spot, renders it and restarts
 * the sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Spine;
using System;
using Toy_Blast;

namespace Shared
{
    class GamePets : StaticThing
    {
        Skeleton skeleton;
        AnimationState state;

        String Toy_Name;
        bool isChangeAnimation;

        string target_name;

        float target_scale;

        String[] _animation;

        int random_loop_count;
        public bool is_change_loop_count;
        string current_animation;
        int loop_count;
        bool isToy;

        public GamePets(string _toy_name, float scale = 1f)
        {
            Toy_Name = _toy_name;

            isToy = false;

            // The two helper pairs differ only in the name of their bubble animation,
            // "happy_bubble" against "happy_bubbles".
            if (Toy_Name == "helperPersonageMonkey" || Toy_Name == "helperPersonagePenguin")
            {
                isToy = true;

                _animation = new String[] { "happy", "help", "happy_bubble" };              

                // Strips the prefix, so "helperPersonageMonkey" gives "Monkey".
                target_name = Toy_Name.Replace("helperPersonage", "");
                target_scale = 0.7f;
            }
            else if (Toy_Name == "helperPersonageCat" || Toy_Name == "helperPersonageRabbit")
            {
                isToy = true;

                _animation = new String[] { "happy", "help", "happy_bubbles" };            

                target_name = Toy_Name.Replace("helperPersonage", "");
                target_scale = 0.7f;
            }

            LoadSpine(scale);

        }

        public string Current_animation_name()
        {
            return current_animation;
        }

        public string TargetName()
        {
            return target_name;
        }

        public string ToyName()
        {
            return Toy_Name;
        }

        public float TargetScale()
        {
            return target_scale;
        }

        private void LoadSpine(float scale)
        {

            // The scale is written onto the root bone of the shared skeleton data before the
            // skeleton is built, so the new skeleton gets the scale passed to this instance.
            GamePlay.Instance._skeletonData[Toy_Name].Bones.Items[0].ScaleX = scale;
            GamePlay.Instance._skeletonData[Toy_Name].Bones.Items[0].ScaleY = scale;

            skeleton = new Skeleton(GamePlay.Instance._skeletonData[Toy_Name]);
            AnimationStateData stateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(stateData);


           // These two characters get a completion handler that does nothing, so their animations
           // are never chained.
           if(Toy_Name == "winAnim" || Toy_Name == "ui_tuto_hand")
            {
                state.Complete += State_Complete1;
            }
           else if(Toy_Name == "jiaose1")
            {
                skeleton.FlipX = true;
                state.Complete += State_Complete;
            }
           else
            {
                state.Complete += State_Complete;
            }

            
        }

        private void State_Complete1(TrackEntry trackEntry)
        {

        }

        private void State_Complete(TrackEntry trackEntry)
        {
            // When the one-shot on track 1 ends, the character goes back to its looping animation
            // at index 2 and the name is recorded again.
            if (Toy_Name == "jiaose1" )
            {
                if (trackEntry.trackIndex == 1)
                {
                    current_animation = "uizhuangtai_1";
                    state.ClearTracks();
                    state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[2], true);
                }
            }
            else
            {
                if (isToy)
                {
                    if (trackEntry.IsComplete)
                    {
                        if (trackEntry.trackIndex == 0)
                        {
                            // Both counters start at 0, so the first completed idle cycle plays a
                            // one-shot at once. After that, UpdateForPets picks a count from 2 to
                            // 9; with 3, the count goes 1, 2, 3 and the fourth completion plays
                            // the next one-shot.
                            if (loop_count == random_loop_count)
                            {
                                loop_count = 0;
                                is_change_loop_count = true;

                                state.ClearTracks();
                                // Clearing the tracks stops the idle loop so that only the
                                // one-shot plays.
                                state.SetAnimation(1, _animation[MainPage.ran.Next(0, _animation.Length)], false);
                            }
                            else
                            {
                                loop_count++;
                            }
                        }
                        else if (trackEntry.trackIndex == 1)
                        {
                            // After the one-shot, the idle loop is restarted by name on track 0,
                            // which the cycle counting listens to.
                            state.ClearTracks();
                            state.SetAnimation(0, "idle", true);
                        }
                    }
                }
            }
        }

        public void Initialize()
        {
            // Each named character starts on its own looping animation index, and any other name
            // starts on the first animation in its skeleton data.
            if(Toy_Name == "tuto_bear")
            {
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[4], true);
            }
            else if(Toy_Name == "jiaose1")
            {
                current_animation = "uizhuangtai_1";
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[2], true);    
            }
            else if(Toy_Name == "dog")
            {
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[1], true);
            }
            else
            {
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[0], true);
            }
        }

        public void SetAnimation(int animation_index)
        {
            // The flag is set here and is never cleared in this class, so only the first call on
            // an instance plays anything.
            if (!isChangeAnimation)
            {
               if(Toy_Name == "dog")
                {
                    isChangeAnimation = true;
                    state.ClearTracks();
                    // The dog always plays its animation at index 2 and ignores the index passed
                    // in.
                    state.SetAnimation(1, state.Data.SkeletonData.Animations.Items[2], false);
                }
                else
                {
                    isChangeAnimation = true;
                    state.ClearTracks();
                    state.SetAnimation(1, state.Data.SkeletonData.Animations.Items[animation_index], false);
                }

            }
        }

        /// <summary>
        /// Unlike the overload above, this plays on any call, without looping, on the given track.
        /// </summary>
        public void SetAnimation(int animation_index, int trackIndex)
        {
                state.ClearTracks();
            state.SetAnimation(trackIndex, state.Data.SkeletonData.Animations.Items[animation_index], false);
        }

        /// <summary>
        /// Records the name so Current_animation_name can return it; by default the animation loops
        /// on track 3, which the toy completion handler does not react to.
        /// </summary>
        public void SetAnimation(string animation_name, int trackIndex = 3, bool isLoop = true)
        {
            current_animation = animation_name;
            state.ClearTracks();
            state.SetAnimation(trackIndex, animation_name, isLoop);
        }

        public void Update(float dt)
        {
            // The elapsed time arrives in milliseconds and Spine expects seconds, so 16.67 becomes
            // 0.01667.
            state.Update(dt / 1000.0f);
        }

        public void Draw(SpriteBatch spriteBatch, float x, float y)
        {
            skeleton.X = x;
            skeleton.Y = y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();

             // The caller's sprite batch must already be begun. It is ended so the skeleton
             // renderer can draw, then begun again with deferred sorting and the camera view
             // matrix, which replaces any settings the caller had used.
             spriteBatch.End();

            GamePlay.Instance.screenManager.skeletonRenderer.Begin();
            GamePlay.Instance.screenManager.skeletonRenderer.Draw(skeleton);
            GamePlay.Instance.screenManager.skeletonRenderer.End();

            var transformMatrix = GamePlay.Instance.screenManager._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, transformMatrix);
        }

        public void Draw(SpriteBatch spriteBatch, Microsoft.Xna.Framework.Vector2 pos)
        {
            skeleton.X = pos.X;
            skeleton.Y = pos.Y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();

            spriteBatch.End();

            GamePlay.Instance.screenManager.skeletonRenderer.Begin();
            GamePlay.Instance.screenManager.skeletonRenderer.Draw(skeleton);
            GamePlay.Instance.screenManager.skeletonRenderer.End();

            var transformMatrix = GamePlay.Instance.screenManager._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, transformMatrix);
        }

        public void UpdateForPets()
        {
            if (is_change_loop_count)
            {
                loop_count = 0;
                // Random.Next excludes its upper bound, so the idle loop repeats 2 to 9 times
                // before the next one-shot.
                random_loop_count = MainPage.ran.Next(2, 10);    
                is_change_loop_count = false;
            }
        }
    }
}
