/*
 * Rotor is a board piece at (row, col) with 4, 5 or 6 leaves; any other count falls back to the
 * "Four" images. CheckForAdjacentColor adds one leaf image for each new block colour reported at
 * its own cell and flags a bounce. Update plays that bounce and, once every leaf is present and
 * the bounce has finished, queues a Collect if the level needs it, blanks its matrix cell and
 * returns true so the caller can drop it. Draw stacks all the images at the cell centre plus the
 * bounce offset.
 */
using System.Collections.Generic;
using System.Linq;
using TweenEngine;
using TweenAccesors;
using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Toy_Blast.Code_Files;
using Shared;
namespace Toy_Blast
{
    class Rotor : StaticThing
    {
        int row, col, no_of_leaves;
        List<string> _rotorImages = new List<string>();
        bool can_update;
        TweenAccesors.TweenObject _rotate = new TweenAccesors.TweenObject();
        int _row, _col;
        string matrixValue;
        string _rotor_back;
        OnComlpete _complete;
        public Rotor(int _row, int _col, int _rotor_leaf)
        {
            row = _row;
            col = _col;
            no_of_leaves = _rotor_leaf;
            if (no_of_leaves==5)
            {
                _rotor_back = "Five";
            }
            else if (no_of_leaves == 6)
            {
                _rotor_back =  "Six";
            }
            else
            {
                _rotor_back =  "Four";
            }
            _complete = new OnComlpete();
            // The list starts with the base image, so the rotor is full at no_of_leaves + 1
            // entries; for example, 6 for a five-leaf rotor.
            _rotorImages.Add(_rotor_back + "_Rotor");
            _rotate.Equation = TweenEquations.easeOutBounce;
        }

        public bool Update(TweenManager tweenManager)
        {
            if (can_update)
            {
                  // The flag is cleared so that one new leaf starts exactly one bounce. Killing
                  // the running tween first lets a second leaf restart the bounce from −10.
                  can_update = false;                
                 tweenManager.killTarget(_rotate);                 
                 _rotate.Location = Vector2(0, -10);
                 _complete.is_finished = false;
                 Tween.to(_rotate, (int)TweenAccesors.TweenTools.MOTION_PROPERTIES.CUSTOM, 0.5f).ease(TweenEquations.easeOutBounce).target(0).start(tweenManager).setCallback(_complete);
            }
            else
            {
                // The rotor waits for the last bounce to finish before it clears itself.
                if (_rotorImages.Count==no_of_leaves+1 && _complete.is_finished)
                {
                    tweenManager.killTarget(_rotate);
                    int collect_index=-1;
                    if (GamePlay.Instance.ResourcesToCollect(_rotor_back + "_Colored_Rotor", out collect_index))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, collect_index, 13, _rotor_back + "_Colored_Rotor", 0.5f, 0));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                    return true;
                }
            }

            return false;
        }

        public void CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            if (row==_row && col==_col)
            {
                // The color argument is a 1-based number string, so "3" selects _blocks_color[2],
                // and a non-numeric string makes Convert.ToInt32 throw. A colour that is already
                // present adds nothing.
                string _color = _rotor_back + "_Rotor_" + GamePlay.Instance._blocks_color[Convert.ToInt32(color) - 1];
                if (!_rotorImages.Contains(_color))
                {
                    can_update = true;
                    _rotorImages.Add(_color);
                }

                if (_rotorImages.Count == no_of_leaves + 1)
                {
                    // The fields are set only when the rotor is full; Update uses them to clear
                    // that matrix cell.
                    this._row = _row;
                    this._col = _col;
                    this.matrixValue = matrixValue;

                }
            }
        }


        public void Draw(SpriteBatch spriteBatch)
        {
            string name="";
            for (int i = 0; i < _rotorImages.Count; i++)
            {
                name = _rotorImages[i];
                // Every layer is centred at leftGap + col·imageWidth + imageWidth/2 on x, with the
                // matching formula on y, and then shifted by the bounce offset.
                spriteBatch.Draw(GamePlay.Instance.game_elements, Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2) + _rotate.Location, GamePlay._sprites[name]._source, Color.White, GamePlay._sprites[name].angle, GamePlay._sprites[name].center, 0.5f, SpriteEffects.None, 0);
            }
        }
    }
}
