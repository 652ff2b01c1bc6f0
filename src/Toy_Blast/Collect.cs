/*
 * Represents one collected piece flying from the board to its slot in the level's goal list,
 * GamePlay.Instance._list_of_target. Each constructor picks a start point and image, then calls
 * AddLevelTarget, which counts the goal down immediately. When the goal was already met, the piece
 * is flagged for deletion or replaced by an effect. Update runs each frame with this object's
 * index in _listOfCollect; on arrival it removes the piece, lowers the displayed count and adds a
 * Tick once that count reaches zero. Update also keeps a fading trail, which Draw renders behind
 * the piece.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenAccesors;

namespace Toy_Blast
{
    class Collect : StaticThing
    {
        public Vector2 current;
        private Vector2 final;
        private float speed;
        public int scale;
        public int score;
        public bool canMove;

        private TweenTexture2D tweenObject;
        private int position_in_list;
        private bool deleteObject;
        /// <summary>
        /// One sound shared by every instance.
        /// </summary>
        static AudioEffect _sound = new AudioEffect("collect", 4);

        /// <summary>
        /// Trail points: X and Y are past positions, and Z is the current opacity.
        /// </summary>
        List<Vector3> _smoke_positions = new List<Vector3>();

        /// <summary>
        /// Starts the flight at a given screen point, taking the image and scale from the target's
        /// mapping entry.
        /// </summary>
        public Collect(Vector2 current_pos, int position, float delay = 0)
        {
            position_in_list = position;
            current = Vector2(current_pos.X, current_pos.Y);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            scale = 0;
            score = 1;

            string _image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
            switch (GamePlay.Instance._list_of_target[position].Matrix_value)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    _image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
                    break;
                default:
                    break;
            }

            Vector2 scale_of_object = Vector2(GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale, GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale);

            float default_image_scale = GamePlay.Instance._list_of_target[position]._default_scale;

            // Pin images start at scale zero and use the UpdateTween overload with the extra
            // argument 3.
            if (_image_name == "Bowling_Pin" || _image_name == "Colored_Bowling_Pin")
            {
                scale_of_object = Vector2(0, 0);
            }
            tweenObject = new TweenTexture2D(GamePlay.Instance.game_elements, current, scale_of_object, 0, Color.White, _image_name);
            tweenObject._final_scale = default_image_scale;

            canMove = true;

            // A true result means the goal was already met; deleteObject is then set, and the
            // piece leaves on its first Update without flying.
            if (!(this.AddLevelTarget()))
            {
                if (_image_name == "Bowling_Pin" || _image_name == "Colored_Bowling_Pin")
                {
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 3);
                }
                else
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
            }
        }

        /// <summary>
        /// Reports whether a Tick already exists for this target slot, so AddTarget adds at most
        /// one.
        /// </summary>
        bool CheckForTickAdded()
        {
            for (int i = 0; i < GamePlay.Instance._list_of_tick.Count; i++)
            {
                if (position_in_list == GamePlay.Instance._list_of_tick[i].position)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts at a given point with an explicit image; "Bowling_Pin" always uses scale 0.53,
        /// whatever scale is passed.
        /// </summary>
        public Collect(Vector2 current_pos, int position, int _texture_index, string _image_name, float scale = 1, float delay = 0)
        {
            position_in_list = position;
            current = Vector2(current_pos.X, current_pos.Y);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            this.scale = 0;
            score = 1;
            Vector2 scale_vector = Vector2(scale, scale);
            if (_image_name == "Bowling_Pin")
                scale_vector = Vector2(0.53f, 0.53f);
            tweenObject = new TweenTexture2D(GamePlay.Instance.game_elements, current, scale_vector, 0, Color.White, _image_name);
            tweenObject._final_scale = GamePlay.Instance._list_of_target[position]._default_scale;

            canMove = true;

            if (!(this.AddLevelTarget()))
            {
                GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
            }
            else
            {
                // When the goal is already met, a "Toast" piece still flies to its slot because
                // the deletion flag is cleared; other images only play a particle effect where
                // they were.
                if (_image_name == "Toast")
                {
                    deleteObject = false;
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
                }
                else
                    GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(_image_name, current_pos));
            }
        }

        /// <summary>
        /// Like the previous constructor, but starts at the center of grid cell (row, col) and does
        /// nothing extra when the goal is already met.
        /// </summary>
        public Collect(int row, int col, int position, int _texture_index, string _image_name, float scale = 1, float delay = 0)
        {
            position_in_list = position;
            // Cell center example: col 2 with leftGap 10 and imageWidth 80 gives x = 10 + 160 + 40
            // = 210.
            current = Vector2(GamePlay.leftGap + col * GamePlay.imageWidth, GamePlay.upperGap + row * GamePlay.imageHeight) + Vector2(GamePlay.imageWidth / 2, GamePlay.imageHeight / 2);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            this.scale = 0;
            score = 1;
            Vector2 scale_vector = Vector2(scale, scale);
            if (_image_name == "Bowling_Pin")
                scale_vector = Vector2(0.53f, 0.53f);
            tweenObject = new TweenTexture2D(GamePlay.Instance.game_elements, current, scale_vector, 0, Color.White, _image_name);
            tweenObject._final_scale = GamePlay.Instance._list_of_target[position]._default_scale;

            canMove = true;

            if (!(this.AddLevelTarget()))
            {
                GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
            }
        }

        /// <summary>
        /// Starts from the center of cell (row, col) with the target's own image; not_visible makes
        /// it fly at scale zero, and is_in_merge suppresses any effect when the goal was already
        /// met.
        /// </summary>
        public Collect(int row, int col, int position, float delay = 0,bool not_visible=false,bool is_in_merge=false)
        {
            position_in_list = position;
            current = Vector2(GamePlay.leftGap + col * GamePlay.imageWidth, GamePlay.upperGap + row * GamePlay.imageHeight) + Vector2(GamePlay.imageWidth / 2, GamePlay.imageHeight / 2);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            scale = 0;
            score = 1;

            string _image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
            switch (GamePlay.Instance._list_of_target[position].Matrix_value)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    _image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
                    break;
                default:
                    break;
            }
            
            Vector2 scale_of_object = Vector2(GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale, GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale);

            float default_image_scale = GamePlay.Instance._list_of_target[position]._default_scale;

            if (not_visible)
            {
                scale_of_object = Vector2(0, 0);
                default_image_scale = 0;
            }

            tweenObject = new TweenTexture2D(GamePlay.Instance.game_elements, current, scale_of_object, 0, Color.White, _image_name);
            tweenObject._final_scale = default_image_scale;

            canMove = true;

            if (!(this.AddLevelTarget()))
            {
                if (not_visible)
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay,3);
                else
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
            }
            else
            {
                if (!is_in_merge)
                {
                    // With the goal already met, Beach_Ball plays a frame animation at the cell,
                    // LaunchPad_2 still flies because deleteObject is cleared, and other images
                    // play the target's particle effect.
                    if (_image_name == "Beach_Ball")
                        GamePlay.Instance._xml_animations.Add(new Xml_Animation(row, col, "acorn_explosion_",true));
                    else if (_image_name == "LaunchPad_2")
                    {
                        deleteObject = false;
                        GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
                    }
                    else
                        GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(GamePlay.Instance._list_of_target[position].Index, row, col));
                }
            }
        }

        /// <summary>
        /// remove must be this object's current index in _listOfCollect, because removal is by
        /// index.
        /// </summary>
        public void Update(int remove)
        {
            // Pieces flagged by AddLevelTarget leave the list here without ever scoring.
            if (deleteObject == true)
            {
                GamePlay.Instance._listOfCollect.RemoveAt(remove);
                return;
            }
            // Arrival is detected by exact equality between the tween position and final.
            if (tweenObject.getPosition() == final)
            {
                // Pulses the target slot and plays the effect and sound there, then updates the
                // displayed count.
                GamePlay.Instance._list_of_target[position_in_list].Scale();
                GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect("collect", final));
                _sound.PlaySound();
                AddTarget();
                GamePlay.Instance._listOfCollect.RemoveAt(remove);
            }
            // Each update adds a trail point at 0.2 opacity; existing points lose 0.025 per update
            // and are dropped when that would reach zero, so each point lasts about eight updates.
            _smoke_positions.Add(new Vector3(tweenObject.getPosition().X, tweenObject.getPosition().Y, 0.2f));
            for(int i=0;i<_smoke_positions.Count;i++)
            {
                if((_smoke_positions[i].Z - 0.025f) > 0)
                {
                    // Vector3 is a struct and the list indexer returns a copy, so Z is changed on
                    // a local and written back.
                    Vector3 temp = _smoke_positions[i];
                    temp.Z = temp.Z - 0.025f;
                    _smoke_positions[i] = temp;
                }
                else
                {
                    _smoke_positions.RemoveAt(i);
                    // Steps back after RemoveAt so the element that shifted into slot i is not
                    // skipped.
                    i--;
                }
            }
        }

        /// <summary>
        /// Subtracts score (1) from the remaining goal. With Target_count 1, it becomes 0 and false
        /// is returned, so the piece flies; with 0, it is clamped to 0, deleteObject is set and
        /// true is returned.
        /// </summary>
        bool AddLevelTarget()
        {
            if (GamePlay.Instance._list_of_target[position_in_list].Target_count - this.score >= 0)
            {
                GamePlay.Instance._list_of_target[position_in_list].Target_count -= this.score;
                return false;
            }
            else
            {
                GamePlay.Instance._list_of_target[position_in_list].Target_count = 0;
                deleteObject = true;
                return true;
            }
        }

        /// <summary>
        /// Lowers the on-screen count when the piece arrives. Unlike AddLevelTarget, the test is
        /// strictly greater than zero, so a display count of 1 goes to 0 through the else branch
        /// and adds the Tick.
        /// </summary>
        private void AddTarget()
        {
            if (GamePlay.Instance._list_of_target[position_in_list].Level_display_count - this.score > 0)
            {
                GamePlay.Instance._list_of_target[position_in_list].Level_display_count -= this.score;
            }
            else
            {
                GamePlay.Instance._list_of_target[position_in_list].Level_display_count = 0;
                if (!(CheckForTickAdded()))
                {
                    GamePlay.Instance._list_of_tick.Add(new Tick(position_in_list));
                }
            }
        }

        /// <summary>
        /// Trail copies use the piece's current image, angle and scale with their own fading
        /// opacity, and are drawn first so the piece sits on top.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < _smoke_positions.Count; i++)
                spriteBatch.Draw(tweenObject._image, Vector2(_smoke_positions[i].X, _smoke_positions[i].Y), tweenObject.getSource(), tweenObject.getColor() * _smoke_positions[i].Z, tweenObject.getAngle() + tweenObject.getRotation(), tweenObject.getCenter(), tweenObject.getScale(), 0, 0);
            tweenObject.Draw(spriteBatch);
        }
    }
}
