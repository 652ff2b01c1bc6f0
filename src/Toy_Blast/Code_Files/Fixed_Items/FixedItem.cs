using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenAccesors;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// A machine standing on a 2x2 block of cells. It takes every hit on its cells, and each hit
    /// queues its work as a MatrixUpdateObjects entry that GamePlay runs once the move's hits are
    /// done (the board is then in its final state for that move).
    /// </summary>
    abstract class FixedItem : StaticThing
    {
        protected Point[] _listOfPoint = new Point[4];
        protected Vector2 position;
        /// <summary>
        /// Set by an item that has nothing left to give; its cells are then "Blank" and it takes
        /// no more hits. It stays in _list_of_fixed_items so the queued indices keep pointing at
        /// the right items.
        /// </summary>
        protected bool is_empty;
        private Work work;
        private string _image;
        private TweenObject _tween = new TweenObject();

        protected FixedItem(int _row, int _col, Work _work, string image)
        {
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col);
            _listOfPoint[3] = new Point(_row + 1, _col + 1);
            position = Vector2(GamePlay.leftGap + (_col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (_row + 1) * GamePlay.imageHeight);
            work = _work;
            _image = image;
        }

        /// <summary>
        /// True when the cell is one of the item's own: the hit is taken here and the cell is left
        /// as it is. color and matrixValue are not needed, as any hit on the item counts.
        /// </summary>
        public bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            if (is_empty)
            {
                return false;
            }
            for (int i = 0; i < _listOfPoint.Length; i++)
            {
                if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay.Instance._list_of_matrix_update.Add(new MatrixUpdateObjects(_row, _col, work, GamePlay.Instance._list_of_fixed_items.IndexOf(this)));

                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween);
                    _tween.Location = Vector2(10, 0);
                    TweenEngine.Tween.to(_tween, 2, 0.3f).ease(TweenEngine.TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The plain coloured blocks on the board ("Move_Block" and a colour digit), where a
        /// machine can put what it makes.
        /// </summary>
        protected List<Point> PlainBlocks()
        {
            List<Point> _blocks = new List<Point>();
            for (int i = 0; i < GamePlay.rows; i++)
            {
                for (int j = 0; j < GamePlay.cols; j++)
                {
                    if (GamePlay._matrix[i, j].Length == 11 && GamePlay._matrix[i, j].StartsWith("Move_Block"))
                    {
                        _blocks.Add(new Point(i, j));
                    }
                }
            }
            return _blocks;
        }

        protected void ClearCells()
        {
            is_empty = true;
            for (int j = 0; j < _listOfPoint.Length; j++)
            {
                GamePlay._matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (!is_empty)
            {
                spriteBatch.Draw(GamePlay.Instance.game_elements, position + _tween.Location, GamePlay._sprites[_image]._source, Color.White, GamePlay._sprites[_image].angle, GamePlay._sprites[_image].center, 0.5f, 0, 0);
            }
        }
    }
}
