/*
 * Plays frame-by-frame sprite animations, mostly on the game board. A constructor maps a key
 * string to a frame-name prefix, a first and last frame number, a texture slot, a frame delay, a
 * scale and sometimes a tint. Each frame is looked up in GamePlay._sprites as prefix plus frame
 * number and drawn from GamePlay.Instance._animation_assets[sprite_index]. Callers choose how an
 * animation ends: Update(int) removes it from GamePlay.Instance._xml_animations or loops it;
 * Update() loops and reports each finished cycle; UpdateTillEnd holds the last frame.
 * UpdateForComplete removes it from _xml_animations_to_complete. Some endings call back into
 * GamePlay: a blast action, a failed game, or spawning a collectible.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Xml_Animation : Shared.StaticThing
    {
        /// <summary>
        /// Scratch key rebuilt from animation_name and index before each sprite lookup in Draw.
        /// Because it is static, every instance overwrites it, so only the value set within the
        /// current call is meaningful.
        /// </summary>
        private static string _image_name = "";
        Vector2 position;
        string animation_name;
        int index;

        /// <summary>
        /// Last frame number, inclusive: an animation plays start_index..maxIndex, for maxIndex -
        /// start_index + 1 frames.
        /// </summary>
        int maxIndex;
        /// <summary>
        /// Extra Update calls each frame is held. A frame lasts maxdelay + 1 calls, so 0 advances
        /// every call and 3 advances every fourth call. This default of 3 applies to any key whose
        /// case does not set maxdelay, such as "dungeon1_boom_" and "lightning_0".
        /// </summary>
        private int maxdelay = 3;
        /// <summary>
        /// Counts from 0 up to maxdelay; the frame advances only on the call that finds it already
        /// at maxdelay.
        /// </summary>
        int delay;
        /// <summary>
        /// Index into GamePlay.Instance._animation_assets, choosing which texture the frame
        /// rectangles are cut from.
        /// </summary>
        int sprite_index;
        bool isComplete;
        /// <summary>
        /// Set from the constructor argument and exposed to callers; this class only stores it.
        /// </summary>
        public bool is_move_with_matrix;
        private float scale;
        /// <summary>
        /// Set when the key is not an animation key and not one of the Move_Block names.
        /// Update(int) then removes the entry on its first call, and the one-argument Draw skips
        /// drawing it.
        /// </summary>
        private bool can_remove;
        /// <summary>
        /// First frame number, used at creation and whenever the animation rewinds. Keys differ:
        /// some start at 0, most at 1, "ll" at 2, and "bubble" from a position at 10000.
        /// </summary>
        private int start_index;
        /// <summary>
        /// Multiplier on the sprite's centre Y when used as the draw origin in the one-argument
        /// Draw. With 1 the frame is centred on position. With 0, which the position-based
        /// constructor leaves in place by never setting it, the origin Y is 0 and the frame's top
        /// edge sits at position.
        /// </summary>
        private int ycenter;
        Color _color = Color.White;
        /// <summary>
        /// Board-cell animation. When is_animation_name is true, matrix_value is an animation key.
        /// When it is false, matrix_value is a board value, and only the six Move_Block names
        /// produce an animation; any other value marks the instance for removal. An animation key
        /// with no matching case keeps prefix = key, frames 0..0, texture slot 0 and delay 3.
        /// </summary>
        public Xml_Animation(int _row, int _col, string matrix_value, bool is_animation_name = false,bool move_with_matrix = false)
        {
            // Centre of the cell: for example, column 2 maps to leftGap + 2.5 * imageWidth, and
            // row 1 to upperGap + 1.5 * imageHeight.
            position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            scale = 1f;
            is_move_with_matrix = move_with_matrix;
            ycenter = 1;
            if (is_animation_name)
            {
                animation_name = matrix_value;
                switch (matrix_value)
                {
                    // Drawn at scale 0, so the one-argument Draw shows nothing, yet its end still
                    // triggers All_Blast_Action in Update(int). Frames 1..20 with maxdelay 1 reach
                    // that end on the 40th Update call: 19 advances of 2 calls each, plus 2 more
                    // calls.
                    case "citiexi_":
                        sprite_index = 6;
                        start_index = 1;
                        maxIndex = 20;
                        maxdelay = 1;
                        scale = 0f;
                        break;
                    case "smoke_break":
                        // Several keys replace animation_name with a different frame prefix. Code
                        // that later switches on animation_name, as Update(int) does, sees the
                        // replacement, not the key passed in.
                        animation_name = "effects_magicBallBreak_";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 17;

                        maxdelay = 0;
                        scale = 0.5f;
                        break;
                    case "logo":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 38;
                        scale = 0.5f;
                        break;
                    case "star_anim":
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 6;
                        maxdelay = 3;
                        scale = 0.5f;
                        break;
                    case "currentLevelMarker_0":
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 9;
                        maxdelay = 1;
                        scale = 1f;
                        break;

                    case "effects_ladybugEffect_":
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 6;
                        maxdelay = 3;
                        scale = 0.84f;
                        break;
                    case "gems_icedidle_":
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 29;
                        maxdelay = 1;
                        scale = 0.84f;
                        break;
                    case "virus":
                        animation_name = "gems_virusGenerator_";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 12;
                        maxdelay = 0;
                        scale = 0.1f;
                        break;
                    case "ice_create":
                        animation_name = "gems_virus_";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 34;
                        maxdelay = 0;
                        scale = 0.1f;
                        break;
                    case "mutongzha_":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 30;
                        maxdelay = 0;
                        scale = 2.5f;
                        break;
                    case "dianhu_":
                        sprite_index = 5;
                        start_index = 0;
                        maxIndex = 29;
                        maxdelay = 0;
                       break;
                    case "dungeon1_boom_":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 6;
                        break;
                    case "dungeon1_circle_":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 8;
                        scale = 0.4f;
                        maxdelay = 1;
                        break;
                    case "dungeon1_shine_":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 5;
                        maxdelay = 1;
                        break;
                    case "lightning_0":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 8;
                        break;
                    case "cross":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 0;
                        animation_name = "bomb_effect";
                        scale = 2f;
                        break;
                    // "cross", "big_bomb", "move_big_bomb" and "move_bomb_small" all become
                    // "bomb_effect" with frames 1..12 and differ only in scale. Update(int) tells
                    // "move_big_bomb" apart by its exact scale of 4.5f, so giving another bomb
                    // variant that scale would make it fail the game too.
                    case "big_bomb":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 0;
                        scale = 5f;
                        animation_name = "bomb_effect";
                        break;
                    case "move_big_bomb":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 0;
                        scale = 4.5f;
                        animation_name = "bomb_effect";
                        break;
                    case "move_bomb_small":
                        sprite_index = 1; 
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 0;
                        scale = 0.6f;
                        animation_name = "bomb_effect";
                        break;
                    case "rainbow":
                        sprite_index = 3;
                        start_index = 1;
                        maxIndex = 21;
                        maxdelay = 1;
                        break;
                    case "back":
                        sprite_index = 3;
                        start_index = 1;
                        maxIndex = 31;
                        maxdelay = 0;
                        scale = 0.5f;
                        break;
                    case "bubble":
                        sprite_index = 2;
                        start_index = 0;
                        maxIndex = 46;
                        maxdelay = 0;
                        _color = Color.White;
                        scale = 1f;
                        break;
                    case "color_blast_hover":
                        sprite_index = 2;
                        start_index = 0;
                        maxIndex = 14;
                        maxdelay = 1;
                        _color = Color.White;
                        scale = 1f;
                        break;
                    case "ba":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 25;
                        maxdelay = 0;
                        break;
                    case "c1_":   
                    case "c2_":
                    case "c3_":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 13;
                        maxdelay = 0;
                        break;
                    case "ir":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 14;
                        maxdelay = 0;
                        break;
                    case "ll":
                        sprite_index = 0;
                        start_index = 2;
                        maxIndex = 26;
                        maxdelay = 0;
                        break;
                    case "star_effect":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 21;
                        maxdelay = 5;
                        break;
                    case "top_star":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 11;
                        maxdelay = 1;
                        break;
                    case "placeholder":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 20;
                        maxdelay = 1;
                        _color = Color.Green;
                        break;
                    case "rainbow_new":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 1;
                        break;
                    case "acorn_explosion_":
                        animation_name = "zhenzi_";
                        sprite_index = 7;
                        start_index = 1;
                        maxIndex = 14;
                        maxdelay = 0;
                        scale = 0.5f;
                        break;
                    case "break_cage_animation_":
                        sprite_index = 4;
                        start_index = 0;
                        maxIndex = 35;
                        maxdelay = 0;
                        scale = 0.6f;
                        break;
                    case "iron_cage_explode_animation_":
                        animation_name = "gems_iced_";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 17;
                        maxdelay = 0;
                        scale = 0.7f;
                        break;

                }
            }
            else
            {
                // The six moving-block values all share the "Red1_Anim_" frames 1..40 at 1.5
                // scale.
                if (matrix_value =="Move_Block1" || matrix_value == "Move_Block2" || matrix_value == "Move_Block3" || matrix_value == "Move_Block4" || matrix_value == "Move_Block5" || matrix_value == "Move_Block6") {
                    animation_name = "Red1_Anim_";
                    sprite_index = 6;
                    start_index = 1;
                    maxIndex = 40;
                    maxdelay = 0;
                    scale = 1.5f;
                }
                else
                {
                    can_remove = true;
                }
            }
           
            // Starts playback on the first frame chosen above; delay starts at 0.
            index = start_index;
        }


    /// <summary>
    /// Board-cell animation with a caller-chosen tint, configured only for "smoke_break" and
    /// "remove". Any other key keeps prefix = key, frames 0..0, texture slot 0, delay 3 and a white
    /// tint, because _color is assigned only inside those two cases.
    /// </summary>
    public Xml_Animation(int _row, int _col, string matrix_value,Color color)
        {
            position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            scale = 1f;
            is_move_with_matrix = false;
            ycenter = 1;
            {
                animation_name = matrix_value;
                switch (matrix_value)
                {
                    case "smoke_break":
                        animation_name = "effects_magicBallBreak_";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 17;
                        maxdelay = 0;
                        scale = 0.55f;
                        _color = color;
                        break;
                    case "remove":
                        animation_name ="effects_removeEffect_0";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 9;
                        maxdelay = 0;
                        scale = 1.4f;
                        _color =color;
                        break;
                }
            }
            index = start_index;
        }
        /// <summary>
        /// Animation at an arbitrary screen position instead of a board cell. Its case table
        /// overlaps the board-cell one but is not identical; for example, "cross" here uses
        /// "mutongzuhezha1_" frames 23..30. ycenter and is_move_with_matrix are left at 0 and
        /// false.
        /// </summary>
        public Xml_Animation(Vector2 _position,  string matrix_value, bool is_animation_name = false)
        {
            position = _position;
            scale = 1f;
            if (is_animation_name)
            {
                animation_name = matrix_value;
                switch (matrix_value)
                {
                    case "dianhu_":
                        sprite_index = 5;
                        start_index = 0;
                        maxIndex = 29;
                        maxdelay = 0;
                        break;
                    case "dungeon1_boom_":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 6;
                        break;
                    case "dungeon1_circle_":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 8;
                        scale = 0.4f;
                        maxdelay = 1;
                        break;
                    case "dungeon1_shine_":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 5;
                        maxdelay = 1;
                        break;
                    case "cloningMachineRings_":
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 11;
                        scale = 0.5f;
                        maxdelay = 1;
                        break;
                    case "lightning_0":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 8;
                        break;
                    case "cross":
                        sprite_index = 1;
                        start_index = 23;
                        maxIndex = 30;
                        maxdelay = 1;
                        animation_name = "mutongzuhezha1_";
                        break;
                    case "rainbow":
                        sprite_index = 3;
                        start_index = 1;
                        maxIndex = 21;
                        maxdelay = 1;
                        break;
                    case "stack_board":
                        sprite_index = 1;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 0;
                        animation_name = "bomb_effect";
                        scale = 2f;
                        break;
                    case "back":
                        sprite_index = 3;
                        start_index = 1;
                        maxIndex = 31;
                        maxdelay = 0;
                        scale = 0.5f;
                        break;
                    case "bubble":
                        sprite_index = 2;
                        // Frame names are just the numbers 10000..10047, because the prefix is set
                        // to empty and the number is appended to it.
                        start_index = 10000;
                        maxIndex = start_index + 47;
                        maxdelay = 0;
                        animation_name = "";
                        _color =  Color.SkyBlue;
                        scale = 0.5f;
                        break;
                    case "ba":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 25;
                        maxdelay = 0;
                        break;
                    case "c1_":
                    case "c2_":
                    case "c3_":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 13;
                        maxdelay = 0;
                        scale = 1.5f;
                        break;
                    case "ir":
                        sprite_index = 0;
                        start_index = 1;
                        maxIndex = 14;
                        maxdelay = 0;
                        break;
                    case "ll":
                        sprite_index = 0;
                        start_index = 2;
                        maxIndex = 26;
                        maxdelay = 0;
                        break;
                    case "star_effect":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 21;
                        maxdelay = 5;
                        break;
                    case "top_star":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 11;
                        maxdelay = 1;
                        break;
                    case "placeholder":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 20;
                        maxdelay = 1;
                        _color = Color.Green;
                        break;
                    case "rainbow_new":
                        sprite_index = 5;
                        start_index = 1;
                        maxIndex = 12;
                        maxdelay = 1;
                        break;
                    case "acorn_explosion_":
                        animation_name = "zhenzi_";
                        sprite_index = 7;
                        start_index = 1;
                        maxIndex = 14;
                        maxdelay = 0;
                        scale = 0.5f;
                        break;

                }
            }
            else
            {
                if (matrix_value == "Move_Block1" || matrix_value == "Move_Block2" || matrix_value == "Move_Block3" || matrix_value == "Move_Block4" || matrix_value == "Move_Block5" || matrix_value == "Move_Block6")
                {
                    animation_name = "Red1_Anim_";
                    sprite_index = 6;
                    start_index = 1;
                    maxIndex = 40;
                    maxdelay = 0;
                    scale = 1.5f;
                }
                else
                {
                    can_remove = true;
                }
            }
            
            index = start_index;
        }
        /// <summary>
        /// remove is this entry's index in GamePlay.Instance._xml_animations, or -1 to loop. On the
        /// call after the last frame, a looping animation rewinds to start_index. Otherwise, its
        /// end action runs and the entry is removed. List.RemoveAt shifts every later entry down by
        /// one, so the caller's index must be current when it passes it.
        /// </summary>
        public void Update(int remove)
        {
            if (can_remove)
            {
                GamePlay.Instance._xml_animations.RemoveAt(remove);
            }
            else
            {
                // For example, with maxdelay 1 the frame index advances on every second call.
                if (delay < maxdelay) delay++;
                else
                {
                    delay = 0;
                    if (index < maxIndex) index++;
                    else
                    {
                        if (remove != -1)
                        {
                            // End actions run before the entry is removed. This switch sees the
                            // replaced prefix, so the bomb keys arrive here as "bomb_effect".
                            switch (animation_name)
                            {
                                case "citiexi_":
                                    GamePlay.Instance.All_Blast_Action();
                                    break;
                                case "bomb_effect":
                                    if (scale == 4.5f)
                                    {
                                        GamePlay.Instance.FailedGame();
                                    }
                                    break;
                            }

                            GamePlay.Instance._xml_animations.RemoveAt(remove);
                        }
                        else
                        {
                            index = start_index;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loops the animation and returns true once per cycle, on the call after the last frame.
        /// That call also sets scale to 0, so the one-argument Draw shows nothing afterwards. Reset
        /// does not restore the scale.
        /// </summary>
        public bool Update()
        {
            if (delay < maxdelay) delay++;
            else
            {
                delay = 0;
                if (index < maxIndex) index++;
                else
                {
                    index = start_index;
                    scale = 0;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Advances to the last frame and stays there. Once there, it returns true only on calls
        /// where the delay has run out, which is every call when maxdelay is 0 and every (maxdelay
        /// + 1)-th call otherwise. A caller polling it therefore has to act on the first true.
        /// </summary>
        public bool UpdateTillEnd()
        {
            if (delay < maxdelay) delay++;
            else
            {
                delay = 0;
                if (index < maxIndex) index++;
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Rewinds to the first frame with a fresh delay count. Scale is left unchanged.
        /// </summary>
        public void Reset()
        {
            delay = 0;
            index = start_index;
        }
        /// <summary>
        /// Draws at the stored position and scale, with the sprite's own angle and the origin
        /// adjusted by ycenter. Entries marked can_remove are skipped.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (!can_remove)
            {
                _image_name = animation_name + index;
                spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index], position, GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle, new Vector2(GamePlay._sprites[_image_name].center.X, GamePlay._sprites[_image_name].center.Y * ycenter), scale, SpriteEffects.None, 0f);
            }
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 extra_position)
        {
        }
        /// <summary>
        /// These overloads take position and scale from the caller; the parameters hide the fields
        /// of the same name. The rotation is added to the sprite's own angle, and they draw even
        /// when can_remove is set. This one uses a uniform scale.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float rotation, Vector2 position, float scale)
        {
            _image_name = animation_name + index;
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index], position, GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle + rotation, GamePlay._sprites[_image_name].center, scale, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Same as the float-scale overload but with separate X and Y scale factors.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float rotation, Vector2 position, Vector2 scale)
        {
            _image_name = animation_name + index;
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index], position, GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle + rotation, GamePlay._sprites[_image_name].center, scale, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Uses a caller-chosen origin in place of the sprite's stored centre.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float rotation, Vector2 position, float scale, Vector2 center)
        {
            _image_name = animation_name + index;
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index], position, GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle + rotation, center, scale, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// remove is this entry's index in GamePlay.Instance._xml_animations_to_complete. There is
        /// no looping mode: on the call after the last frame, the entry is always removed from that
        /// list.
        /// </summary>
        internal void UpdateForComplete(int remove)
        {
            if (delay < maxdelay) delay++;
            else
            {
                delay = 0;
                if (index < maxIndex) index++;
                else
                {
                    // A finished "broke_egg2_0" spawns a "Chicken" at this position. If
                    // ResourcesToCollect reports that chickens are still to be collected, the
                    // chicken becomes a Collect using the returned id. Otherwise, it becomes a
                    // particle effect.
                    if (animation_name == "broke_egg2_0")
                    {
                        var id = -1;
                        if (GamePlay.Instance.ResourcesToCollect("Chicken", out id))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(position, id, 13, "Chicken", 1, 0));
                        }
                        else
                        {
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Chicken", position));
                        }
                    }
                    GamePlay.Instance._xml_animations_to_complete.RemoveAt(remove);

                }
            }
        }
    }
}
