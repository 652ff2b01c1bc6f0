using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenAccesors;

namespace Toy_Blast
{
    /// <summary>
    /// A statue standing on a 2x2 block of "Fixed_Ring" cells. Each hit on one of its cells
    /// cracks it once (a cell takes one hit per pass). The fourth crack breaks it: it counts
    /// toward the "Ring" goal and its cells are freed.
    /// </summary>
    class StatueItem : StaticThing
    {
        private Point[] _listOfPoint = new Point[4];
        private Vector2 position;
        private int hits_left = 4;
        private TweenObject _tween = new TweenObject();

        public StatueItem(int _row, int _col)
        {
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col);
            _listOfPoint[3] = new Point(_row + 1, _col + 1);
            position = Vector2(GamePlay.leftGap + (_col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (_row + 1) * GamePlay.imageHeight);
        }

        /// <summary>
        /// Returns true only on the hit that breaks the statue, so the caller drops it from
        /// _listOfStatue. A hit on another cell returns false.
        /// </summary>
        public bool CheckForAdjacent(int _row, int _col)
        {
            for (int i = 0; i < _listOfPoint.Length; i++)
            {
                if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay.Instance.brick.PlaySound();
                    hits_left--;

                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween);
                    _tween.Location = Vector2(10, 0);
                    TweenEngine.Tween.to(_tween, 2, 0.3f).ease(TweenEngine.TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);

                    if (hits_left == 0)
                    {
                        int index = -1;
                        if (GamePlay.Instance.ResourcesToCollect("Ring", out index))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(position, index));
                        }
                        GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(2, position, new int[] { 55, 59, 57, 58, 59, 59, 56, 59 }));
                        for (int j = 0; j < _listOfPoint.Length; j++)
                        {
                            GamePlay._matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";
                        }
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(GamePlay.Instance.game_elements, position + _tween.Location, GamePlay._sprites["Fixed_Ring"]._source, Color.White, GamePlay._sprites["Fixed_Ring"].angle, GamePlay._sprites["Fixed_Ring"].center, 0.5f, 0, 0);
            GamePlay.Instance.DrawNumber(hits_left.ToString(), "level_", position + _tween.Location, 0.6f);
        }
    }
}
