/*
 * Builds an icon with a count, shown in one of four fixed slots. The constructor turns a board
 * matrix code into a lookup key and reads that key's image name and texture index from
 * GamePlay.Instance._image_mapping_data, or sets them directly for a few codes. It also picks a
 * base draw scale and places the icon in its slot. The remaining and displayed counts both start
 * from the count passed in, and outside code changes them through their properties. Scale() starts
 * a short grow-then-shrink pulse that Update() advances one step per call, and the first two Draw
 * overloads add that pulse to the base scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Toy_Blast;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    /// <summary>
    /// Every field is filled in the constructor. Every Draw overload draws from the sprite sheet
    /// GamePlay.Instance.game_elements, using the GamePlay._sprites entry named by _image_name for
    /// source rectangle, angle and origin.
    /// </summary>
    class Target:Shared.StaticThing
    {
       
        /// <summary>
        /// Lookup key chosen from the matrix code. For codes 77, 107, 137 and 479 it is stored but
        /// not used for a lookup. It stays null when the code matches no case, or for code 69 with
        /// a leaf count other than 4, 5 or 6.
        /// </summary>
        string _index;
        /// <summary>
        /// Count for display. It starts equal to _target_count but is stored separately, so the two
        /// can diverge once outside code sets one of them.
        /// </summary>
        public int _level_display_count;
        /// <summary>
        /// Remaining amount, initialised from the constructor's count.
        /// </summary>
        int _target_count;

        /// <summary>
        /// Screen point where the sprite's centre is drawn by the first two Draw overloads. It is
        /// set from the slot number and stays at (0, 0) when the slot is not 0 to 3.
        /// </summary>
        public Vector2 position;

        /// <summary>
        /// Extra scale added by the pulse. It is 0 when idle and at most 0.09 at the top of a
        /// pulse.
        /// </summary>
        float _scale;
        /// <summary>
        /// True while a pulse runs; Update changes nothing otherwise.
        /// </summary>
        bool isScale;
        /// <summary>
        /// Pulse phase: true while growing, false while shrinking.
        /// </summary>
        bool isUp;

       
       
        /// <summary>
        /// Board code this icon was built from.
        /// </summary>
        int matrix_value;
        /// <summary>
        /// Key into GamePlay._sprites used by every Draw overload. It is null when the constructor
        /// found no case for the code.
        /// </summary>
        string _image_name;
        /// <summary>
        /// Setting this only stores the new code. The constructor's lookup is not run again, so the
        /// image, texture index and scale keep the values chosen for the original code.
        /// </summary>
        public int Matrix_value
        {
            get
            {
                return matrix_value;
            }
            set
            {
                matrix_value = value;
            }
        }
        /// <summary>
        /// Read-only view of the lookup key chosen in the constructor.
        /// </summary>
        public string Index
        {
            get
            {
                return _index;
            }
        }
        public int Target_count
        {
            get
            {
                return _target_count;
            }
            set
            {
                _target_count =value ;
            }
        }
        public int Level_display_count
        {
            get
            {
                return this._level_display_count;
            }
            set
            {
                _level_display_count = value;
            }
        }
        /// <summary>
        /// Texture index read from the mapping entry, or fixed to 13 for codes 77, 107, 137 and
        /// 479.
        /// </summary>
        public int _texture_index;

        /// <summary>
        /// Base draw scale. It starts at 0.45 and most cases overwrite it. Codes 10, 69, 207, 269
        /// and 479, and codes with no case, keep 0.45.
        /// </summary>
        public float _default_scale;

        /// <summary>
        /// matrix_value selects the image and scale, count seeds both counters, _positionNo picks
        /// the slot, and _rotor_leaf is read only for code 69. A code with no case leaves _index
        /// and _image_name null and the texture index at 0.
        /// </summary>
        public Target(int _matrix_value, int count, int _positionNo,int _rotor_leaf)
        {
            matrix_value = _matrix_value;
            _default_scale = 0.45f;

            // Most cases build a key and read both image name and texture index from the shared
            // mapping table, so that table must hold an entry for each such key before any icon is
            // created.
            switch(matrix_value)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    // Codes 1 to 6 append the code itself to the key; for example, 3 gives
                    // "Move_Block3", with a base scale of 0.46.
                    _index = "Move_Block" + matrix_value;
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.46f;
                    break;
                case 41:
                case 42:
                case 43:
                case 44:
                case 45: 
                case 46:
                    // Codes 41 to 46 keep only the last digit; for example, 43 % 10 = 3 gives
                    // "Move_Block_Crystal3". Crystal keys therefore use the same 1 to 6 numbering
                    // as plain block keys.
                    _index = "Move_Block_Crystal" + matrix_value % 10;
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.46f;
                    break;
                case 8:
                    _index = "Move_Toy_One";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.475f;
                    break;
                case 18:
                    _index = "Move_Toy_Two";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.475f;
                    break;
                case 300:
                    _index = "Move_Bomb_Blast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.4f;
                    break;
                case 28:
                    _index = "Move_Toy_Three";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.475f;
                    break;
                case 38:
                    _index = "Move_Toy_Four";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.475f;
                    break;
                case 7:
                    _index = "Move_Beach";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.5f;
                    break;
                case 57:
                    _index = "Move_Pig_Bank";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.45f;
                    break;
                case 900:
                    _index = "H_V_Blast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.5f;
                    break;
                case 800:
                    _index = "Collect_Color_Blast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.23f;
                    break;
                case 10:
                    _index = "Bubble";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 50:
                    _index = "Cage";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.48f;
                    break;
                case 9:
                    _index = "Fixed_Brick";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.48f;
                    break;
                case 219:
                    _index = "Fixed_Metal";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.65f;
                    break;
                case 89:
                    _index = "Colored_Brick";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.32f;
                    break;
                case 79:
                    _index = "Fixed_Ice";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.45f;
                    break;
                case 189:
                    _index = "Toast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.44f;
                    break;
                case 69:
                    // Code 69 uses the leaf count to choose among three rotor images. Any other
                    // count leaves the key and image unset, and no case here changes the scale
                    // from 0.45.
                    if (_rotor_leaf == 4)
                    {
                        _index = "Four_Colored_Rotor";
                        _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                        _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;

                    }
                    else if (_rotor_leaf == 5)
                    {
                        _index = "Five_Colored_Rotor";
                        _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                        _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;

                    }
                    else if (_rotor_leaf == 6)
                    {
                        _index = "Six_Colored_Rotor";
                        _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                        _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;

                    }
                   break;
                case 30:
                    _index = "Hat";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.6f;
                   break;
                case 80:
                    _index = "Jar";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.55f;
                    break;
                case 77:
                    // Here, and for codes 107, 137 and 479, the mapping table is skipped: the
                    // sprite name and texture index 13 are set directly.
                    _index = "Chicken";
                    _image_name = "Chicken";
                    _texture_index = 13;
                    _default_scale = 0.8f;
                    break;
                case 107:
                    _index = "Pearl";
                    _image_name = "Pearl";
                    _texture_index = 13;
                    _default_scale = 0.55f;
                    break;
                case 169:
                    _index = "Bowling_Pin";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.5f;
                    break;
                case 269:
                    _index = "Colored_Bowling_Pin";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 479:
                    _index = "Tube";
                    _image_name = "Tube";
                    _texture_index = 13;
                    break;
                case 68:
                    _index = "Move_Cat";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.5f;
                    break;
                case 90:
                    _index = "ButterFly";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.82f;
                    break;
                case 709:
                    _index = "Fixed_Coin_Four";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.3f;
                    break;
                case 719:
                    _index = "Fixed_Gum";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.3f;
                    break;
                case 729:
                    _index = "Ring";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.3f;
                    break;
                case 127:
                    _index = "Move_Ginger";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.5f;
                    break;
                case 97:
                    _index = "Move_Ufo_Two";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.7f;
                    break;
                case 137:
                    _index = "Shell";
                    // Code 137 stores "Shell" as its key but draws the "Shell_Colored" sprite.
                    _image_name = "Shell_Colored";
                    _texture_index = 13;
                    _default_scale = 0.45f;
                    break;
                case 177:
                    _index = "Move_Crab";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.85f;
                    break;
                case 207:
                    _index = "Box_Teddy";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 128:
                    _index = "Move_Toy_Five";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.6f;
                    break;
                case 147:
                    _index = "Move_Duck";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.55f;
                    break;
            }
            // The pulse starts off, and both counters start from the same count.
            isScale = false;
            _level_display_count = count;
            _target_count = count;
            // The slots form a 2x2 grid: slots 0 and 1 share y 70, slots 2 and 3 share y 122, even
            // slots sit at x 55 and odd slots at x 120.
            switch(_positionNo)
            {
                case 0:
                    position = new Vector2(55, 70);
                    break;
                case 1:
                    position = new Vector2(120, 70);
                    break;
                case 2:
                    position = new Vector2(55, 122);
                    break;
                case 3:
                    position= new Vector2(120, 122);
                    break;
            }
          
        }
        /// <summary>
        /// Restarts the pulse in its growing phase. If called while shrinking, the pulse grows
        /// again from the current _scale rather than from 0.
        /// </summary>
        public void Scale()
        {
            isScale = true;
            isUp = true;
        }
        /// <summary>
        /// Advances the pulse by one step per call, so a pulse lasts a number of calls rather than
        /// a fixed time.
        /// </summary>
        public void Update()
        {
            if (isScale)
            {
                if (isUp)
                {
                    // Grows by 0.03 per call until the next step would reach 0.09. At that point
                    // it clamps to 0.09 and switches to shrinking.
                    if ((_scale + .03f) < (0.06f+0.03f))
                    {
                        _scale += 0.03f;
                    }
                    else
                    {
                        _scale = 0.06f + 0.03f;
                        isUp = false;
                    }
                }
                else
                {
                    // Shrinks by 0.04 per call. From the 0.09 cap this gives 0.05, then 0.01, then
                    // 0, where the pulse stops and _scale rests at exactly 0.
                    if (_scale - .04f > 0)
                    {
                        _scale -= 0.04f;

                    }
                    else
                    {
                        _scale = 0f;
                        isScale = false;
                    }
                }
            }
        }
        /// <summary>
        /// Draws at the slot position with the pulse added to the base scale; for a plain block
        /// this gives 0.46 + 0.09 = 0.55 at the peak.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
          

            spriteBatch.Draw(GamePlay.Instance.game_elements, position , GamePlay._sprites[_image_name]._source, Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale + _scale, SpriteEffects.None, 0f);

           
        }
        /// <summary>
        /// extraScale multiplies only the base scale, while the pulse is still added unscaled; for
        /// example, 0.45 * 2 + 0.09 = 0.99.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch,float extraScale)
        {


            spriteBatch.Draw(GamePlay.Instance.game_elements, position, GamePlay._sprites[_image_name]._source, Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale * extraScale + _scale, SpriteEffects.None, 0f);


        }
        /// <summary>
        /// Draws at the caller's point shifted by (25, 25), at 1.2 times the base scale. It ignores
        /// both the stored position and the pulse.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch,Vector2 position)
        {


            spriteBatch.Draw(GamePlay.Instance.game_elements, position + new Vector2(25, 25), GamePlay._sprites[_image_name]._source, Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale * 1.2f, SpriteEffects.None, 0f);


        }
        /// <summary>
        /// Same as the overload above, but with the caller's factor in place of 1.2.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position,float scaleOffSet)
        {


            spriteBatch.Draw(GamePlay.Instance.game_elements, position + new Vector2(25, 25), GamePlay._sprites[_image_name]._source, Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale * scaleOffSet, SpriteEffects.None, 0f);


        }
    }
}
