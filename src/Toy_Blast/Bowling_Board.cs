/*
 * Models a two-by-two obstacle on the GamePlay grid that wears down one piece at a time as its
 * four cells are hit. Built without a color, it is a brownie plate holding eight cake layers at
 * fixed offsets. Built with a color, it is a bowling board holding ten pins in a 4-3-2-1 triangle.
 * CheckForAdjacent removes the top piece, queues collect and projectile effects, and shakes the
 * board and pieces through two tweens. Once the last piece is gone, it clears its four cells in
 * GamePlay._matrix to "Blank".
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
    class Bowling_Board : StaticThing
    {
        /// <summary>
        /// Center of the board: the corner shared by its four cells, which is the top-left of cell
        /// (row+1, col+1).
        /// </summary>
        private Vector2 position;

        /// <summary>
        /// Screen positions of the remaining pins or cake layers; CheckForAdjacent always removes
        /// the last entry.
        /// </summary>
        private List<Vector2> _listOfPins = new List<Vector2>();
        /// <summary>
        /// The four covered cells, with X holding the row and Y the column, as CheckForAdjacent
        /// compares them.
        /// </summary>
        private Point[] _listOfPoint = new Point[4];
        /// <summary>
        /// Color as a 1-based number in string form; an empty string selects cake mode, which
        /// changes both drawing and hit rules.
        /// </summary>
        private string _pin_color;
        private string image_pin;
        private string _board_image;

        /// <summary>
        /// Offsets the board image during a shake, while _tween_pin offsets the pieces separately
        /// so they settle over a different duration.
        /// </summary>
        private TweenObject _tween = new TweenObject();
        private TweenObject _tween_pin = new TweenObject();

        /// <summary>
        /// Only used to build the plate image name brownie_plate_0; the layers themselves use
        /// brownie_plate_1 and up.
        /// </summary>
        private int cake_layer_count;
        private float board_scale;

        /// <summary>
        /// Cake mode draws plate 0 at scale 0.5 with eight layers, and pin mode draws a colored
        /// board at 0.67 with ten pins.
        /// </summary>
        public Bowling_Board(int _row, int _col, string _color="")
        {
            this._pin_color = _color;
            // Cells are listed row by row, so _listOfPoint[0] is the top-left cell that
            // UpdateConfiguration lays pins out from.
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col);
            _listOfPoint[3] = new Point(_row + 1, _col + 1);
            if (_color == "")
            {
                // Cake mode sets position here, while pin mode gets it from AddPins.
                position = Vector2(GamePlay.leftGap + (_col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (_row + 1) * GamePlay.imageHeight);
                cake_layer_count = 0;

                _board_image = "brownie_plate_" + cake_layer_count;

                Add_Cake(_row, _col);

                board_scale = 0.5f;
            }
            else
            {
                board_scale = 0.67f;
                // The color number is 1-based, so "1" picks _blocks_color[0] for the board image;
                // a non-numeric color makes Convert.ToInt32 throw.
                _board_image = "Board_" + GamePlay.Instance._blocks_color[Convert.ToInt32(_color) - 1];
                AddPins(_row, _col);
                // The pin image comes from the mapping key "Bowling_Pin" plus the color number,
                // for example "Bowling_Pin2".
                image_pin = GamePlay.Instance._image_mapping_data["Bowling_Pin" + _color].image_name;
            }
        }

        /// <summary>
        /// Adds eight layer positions as fixed pixel offsets from the top-left of the first cell,
        /// in the order they are drawn and later removed from the end.
        /// </summary>
        private void Add_Cake(int _row, int _col)
        {
            Vector2 corner;
            corner = Vector2(GamePlay.leftGap + (_col) * GamePlay.imageWidth, GamePlay.upperGap + (_row) * GamePlay.imageHeight);
            _listOfPins.Add(corner + Vector2(18.5f, 50f));
            _listOfPins.Add(corner + Vector2(42.5f, 67.5f));
            _listOfPins.Add(corner + Vector2(70f, 51.5f));
            _listOfPins.Add(corner + Vector2(62f, 21f));
            _listOfPins.Add(corner + Vector2(31.5f, 22.5f));
            _listOfPins.Add(corner + Vector2(62.5f, 40f));
            _listOfPins.Add(corner + Vector2(26f, 35f));
            _listOfPins.Add(corner + Vector2(41.5f, 53f));
        }

        /// <summary>
        /// Lays out ten pins in rows of 4, 3, 2 and 1, with pins 20 pixels apart; each row sits 5
        /// pixels lower and starts 10 pixels further right, so its pins fall between those of the
        /// row above.
        /// </summary>
        private void AddPins(int row, int col)
        {
            _listOfPins.Clear();
            position = Vector2(GamePlay.leftGap + (col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (row + 1) * GamePlay.imageHeight);
            // First pin x is the first cell's horizontal middle minus 6; with leftGap 0, col 0 and
            // imageWidth 80, that is 34, giving the back row 34, 54, 74 and 94.
            float xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 - 6;
            // The back row sits 3 pixels above the bottom of the first cell, and each later row
            // steps down by 5.
            float yPos = GamePlay.upperGap + (row * GamePlay.imageHeight) + GamePlay.imageHeight - 3;
            for (int i = 0; i < 4; i++)
            {
                _listOfPins.Add(Vector2(xPos, yPos));
                xPos += 20;
            }
            xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 + 4;
            yPos += 5;
            for (int i = 0; i < 3; i++)
            {
                _listOfPins.Add(Vector2(xPos, yPos));
                xPos += 20;
            }
            xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 + 14;
            yPos += 5;
            for (int i = 0; i < 2; i++)
            {
                _listOfPins.Add(Vector2(xPos, yPos));
                xPos += 20;
            }
            xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 + 24;
            yPos += 5;
            for (int i = 0; i < 1; i++)
            {
                _listOfPins.Add(Vector2(xPos, yPos));
                xPos += 20;
            }
        }

        /// <summary>
        /// Rebuilds the same triangle but stops once it has placed as many pins as existed before,
        /// filling the 4-pin row first; with 6 pins left, the result is the full back row plus two
        /// pins of the next.
        /// </summary>
        private void AddPinsAfterRotate(int row, int col)
        {
            // The count must be read before Clear; afterwards it would be zero and no pins would
            // be placed.
            int totalPinCount = _listOfPins.Count;
            _listOfPins.Clear();
            position = Vector2(GamePlay.leftGap + (col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (row + 1) * GamePlay.imageHeight);
            float xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 - 6;
            float yPos = GamePlay.upperGap + (row * GamePlay.imageHeight) + GamePlay.imageHeight - 3;
            for (int i = 0; i < 4; i++)
            {
                if (_listOfPins.Count < totalPinCount)
                {
                    _listOfPins.Add(Vector2(xPos, yPos));
                    xPos += 20;
                }
                else
                    break;
            }
            xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 + 4;
            yPos += 5;
            for (int i = 0; i < 3; i++)
            {
                if (_listOfPins.Count < totalPinCount)
                {
                    _listOfPins.Add(Vector2(xPos, yPos));
                    xPos += 20;
                }
                else
                    break;
            }
            xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 + 14;
            yPos += 5;
            for (int i = 0; i < 2; i++)
            {
                if (_listOfPins.Count < totalPinCount)
                {
                    _listOfPins.Add(Vector2(xPos, yPos));
                    xPos += 20;
                }
                else
                    break;
            }
            xPos = GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2 + 24;
            yPos += 5;
            for (int i = 0; i < 1; i++)
            {
                if (_listOfPins.Count < totalPinCount)
                {
                    _listOfPins.Add(Vector2(xPos, yPos));
                    xPos += 20;
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Re-lays the remaining pieces from the top-left cell, using the pin triangle in either
        /// mode.
        /// </summary>
        public void UpdateConfiguration()
        {
            AddPinsAfterRotate(_listOfPoint[0].X, _listOfPoint[0].Y);
        }

        /// <summary>
        /// Draws the board under its pieces; both add their tween offsets, which are zero at rest.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            string image_name;
            image_name = _board_image;
            spriteBatch.Draw(GamePlay.Instance.game_elements, position + _tween.Location, GamePlay._sprites[image_name]._source, Color.White, GamePlay._sprites[image_name].angle, GamePlay._sprites[image_name].center, board_scale, 0, 0);

            if (_pin_color != "")
            {
                // Every pin uses the same colored image at a fixed 0.4 scale.
                for (int i = 0; i < _listOfPins.Count; i++)
                {
                    image_name = image_pin;
                    spriteBatch.Draw(GamePlay.Instance.game_elements, _listOfPins[i] + _tween_pin.Location, GamePlay._sprites[image_name]._source, Color.White, GamePlay._sprites[image_name].angle, GamePlay._sprites[image_name].center, 0.4f, 0, 0);
                }
            }
            else
            {
                for (int i = 0; i < _listOfPins.Count; i++)
                {
                    // Layer i draws brownie_plate_(i+1), so removing from the end takes away the
                    // highest-numbered image.
                    image_name = "brownie_plate_" + (i + 1);
                    spriteBatch.Draw(GamePlay.Instance.game_elements, _listOfPins[i] + _tween_pin.Location, GamePlay._sprites[image_name]._source, Color.White, GamePlay._sprites[image_name].angle, GamePlay._sprites[image_name].center, 0.5f, 0, 0);
                }
            }
        }

        /// <summary>
        /// Applies a hit at (_row, _col) when it lies in one of the four cells, and returns true
        /// only when that hit removes the last piece. In pin mode, an empty _color or one equal to
        /// the pin color removes a pin, while any other color removes nothing but still shakes the
        /// board; cake mode ignores the color.
        /// </summary>
        public bool CheckForAdjacent(int _row, int _col, string _color = "")
        {
            for (int i = 0; i < _listOfPoint.Length; i++)
            {
                if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {
                    if (_pin_color == "")
                    {
                        int index = -1;
                        if (GamePlay.Instance.ResourcesToCollect("Bowling_Pin", out index))
                        {
                            // The collected image name uses the count before removal, matching
                            // Draw: with 8 layers, the piece flies off as brownie_plate_8.
                            GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], index, 13, "brownie_plate_" + _listOfPins.Count, 0.5f));
                        }
                        _listOfPins.RemoveAt(_listOfPins.Count - 1);
                    }
                    else
                    {
                        int index = -1;
                        if (_color == "")
                        {
                            if (GamePlay.Instance.ResourcesToCollect("Colored_Bowling_Pin", out index))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], index,0));
                            }
                            // Spawns a flying copy of the removed pin using random values from
                            // 80-99 and 3-14, since Random.Next excludes its upper bound.
                            GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));
                            _listOfPins.RemoveAt(_listOfPins.Count - 1);
                        }
                        else if (_color == _pin_color)
                        {
                            if (GamePlay.Instance.ResourcesToCollect("Colored_Bowling_Pin", out index))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], index,0));
                            }
                            GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));
                            _listOfPins.RemoveAt(_listOfPins.Count - 1);
                        }
                    }
                    // Killing running tweens and restarting from a fixed offset makes rapid hits
                    // restart the shake instead of stacking it; the board starts 10 pixels right
                    // and the pieces 15, and both ease back to zero.
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween);
                    _tween.Location = Vector2(10, 0);
                    TweenEngine.Tween.to(_tween, 2, 0.3f).ease(TweenEngine.TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);

                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween_pin);
                    _tween_pin.Location = Vector2(15, 0);
                    TweenEngine.Tween.to(_tween_pin, 2, 0.4f).ease(TweenEngine.TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);
                    if (_listOfPins.Count == 0)
                    {
                        if (_pin_color == "")
                        {
                            GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(2, position, new int[] { 55, 59, 57, 58, 59, 59, 56, 59 }));
                        }
                        else
                        {
                            int colorIndex = Convert.ToInt32(_pin_color) - 1;
                            // Each color selects three consecutive particle frames, starting at
                            // 122 plus three per color step, followed by five frames shared by all
                            // colors.
                            GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(0, position, new int[] { 122 + (colorIndex * 3), 122 + (colorIndex * 3) + 1, 122 + (colorIndex * 3) + 2, 141, 140, 141, 141, 140 }));
                        }
                        // Freeing all four cells lets the grid treat the area as empty once the
                        // board is gone.
                        for (int j = 0; j < _listOfPoint.Length; j++)
                        {
                            GamePlay._matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";
                        }
                        // Returning here also stops checking the remaining cells.
                        return true;
                    }
                }
            }
            // Also reached when the hit cell is outside the board or pieces still remain.
            return false;
        }
    }
}
