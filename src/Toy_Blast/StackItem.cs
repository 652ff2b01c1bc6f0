using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenAccesors;

namespace Toy_Blast
{
    /// <summary>
    /// A tube of stacked rings on a 2x2 block of "Fixed_Stack" cells. It starts with
    /// GamePlay.stack_ring_count rings and loses one per pass in which any of its cells is hit.
    /// When the last ring is gone the tube counts toward the "Tube" goal and its cells are freed.
    /// </summary>
    class StackItem : StaticThing
    {
        /// <summary>
        /// Set by the first hit of a pass, so a pass that reaches several of its cells takes one
        /// ring only. GamePlay clears it when the board has settled.
        /// </summary>
        public bool _is_adjacent_touch;

        private Point[] _listOfPoint = new Point[4];
        private Vector2 position;
        private int ring_count;
        private TweenObject _tween = new TweenObject();

        public StackItem(int _row, int _col)
        {
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col);
            _listOfPoint[3] = new Point(_row + 1, _col + 1);
            // The corner shared by the four cells, as for Bowling_Board.
            position = Vector2(GamePlay.leftGap + (_col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (_row + 1) * GamePlay.imageHeight);
            ring_count = GamePlay.stack_ring_count;
        }

        public void CheckForAdjacent(int _row, int _col)
        {
            for (int i = 0; i < _listOfPoint.Length; i++)
            {
                if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {
                    _is_adjacent_touch = true;
                    ring_count--;

                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween);
                    _tween.Location = Vector2(10, 0);
                    TweenEngine.Tween.to(_tween, 2, 0.3f).ease(TweenEngine.TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);

                    if (ring_count == 0)
                    {
                        int index = -1;
                        if (GamePlay.Instance.ResourcesToCollect("Tube", out index))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(position, index, 13, "Tube", 0.5f));
                        }
                        for (int j = 0; j < _listOfPoint.Length; j++)
                        {
                            GamePlay._matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";
                        }
                    }
                    return;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (ring_count > 0)
            {
                spriteBatch.Draw(GamePlay.Instance.game_elements, position + _tween.Location, GamePlay._sprites["Fixed_Stack"]._source, Color.White, GamePlay._sprites["Fixed_Stack"].angle, GamePlay._sprites["Fixed_Stack"].center, 0.5f, 0, 0);
                // The rings left, written on the tube.
                GamePlay.Instance.DrawNumber(ring_count.ToString(), "level_", position + _tween.Location, 0.6f);
            }
        }
    }
}
