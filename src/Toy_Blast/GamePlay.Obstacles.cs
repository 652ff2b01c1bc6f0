using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Toy_Blast.Code_Files.Fixed_Items;

namespace Toy_Blast
{
    /// <summary>
    /// The board's obstacles and fixed items: what the board asks of them at the start of a level,
    /// after each move, when the board has settled, and every frame.
    /// </summary>
    partial class GamePlay
    {
        /// <summary>
        /// Work queued by the fixed items hit during the move; run and emptied after the move.
        /// </summary>
        public List<MatrixUpdateObjects> _list_of_matrix_update = new List<MatrixUpdateObjects>();
        List<Rotor> _listOfRotor = new List<Rotor>();
        bool is_bomb_exploding;

        /// <summary>
        /// Frames the board waits after a group beside a rotor, so a leaf's bounce (0.5 s) ends
        /// and a full rotor counts its goal before the moves are judged.
        /// </summary>
        int rotor_wait;

        /// <summary>
        /// Moves a timer bomb starts with when the level gives it none (_bombMovesMatrix -1).
        /// </summary>
        const int timer_bomb_moves = 10;

        /// <summary>Builds the obstacle lists from the level just loaded into _matrix.</summary>
        internal void Obstacles_Setup()
        {
            _listOfIce.Clear();
            _listOfBowling.Clear();
            _listOfStack.Clear();
            _listOfStatue.Clear();
            _list_of_fixed_items.Clear();
            _list_of_matrix_update.Clear();
            _listOfRotor.Clear();
            isIceDeleted = false;
            is_bomb_exploding = false;

            // The 2x2 things are placed from their top-left cell; the other three cells are
            // marked so they do not start a second one.
            bool[,] taken = new bool[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    string name = _matrix[i, j];
                    if (name == "Fixed_Ice" || name == "Fixed_Cage_Ice")
                    {
                        _listOfIce.Add(new Point(i, j));
                    }
                    else if (name == "Fixed_Rotor")
                    {
                        _listOfRotor.Add(new Rotor(i, j, rotor_leaf));
                    }
                    else if (name.Contains("Bmb") && _bombMovesMatrix[i, j] == -1)
                    {
                        _bombMovesMatrix[i, j] = timer_bomb_moves;
                    }
                    else if (!taken[i, j] && Obstacles_AddBigItem(name, i, j))
                    {
                        taken[i, j + 1] = true;
                        taken[i + 1, j] = true;
                        taken[i + 1, j + 1] = true;
                    }
                }
            }
        }

        /// <summary>
        /// A bowling board takes its colour from _block_type_matrix ("" is the cake plate).
        /// </summary>
        bool Obstacles_AddBigItem(string name, int row, int col)
        {
            switch (name)
            {
                case "Fixed_Bowling":
                    _listOfBowling.Add(new Bowling_Board(row, col, _block_type_matrix[row, col]));
                    return true;
                case "Fixed_Stack":
                    _listOfStack.Add(new StackItem(row, col));
                    return true;
                case "Fixed_Ring":
                    _listOfStatue.Add(new StatueItem(row, col));
                    return true;
                case "Fixed_LaunchPad":
                    _list_of_fixed_items.Add(new LaunchPad(row, col));
                    return true;
                case "Fixed_Washer":
                    _list_of_fixed_items.Add(new Washer(row, col));
                    return true;
                case "Fixed_Canon":
                    _list_of_fixed_items.Add(new Canon(row, col));
                    return true;
                case "Fixed_Egg_Carton":
                    _list_of_fixed_items.Add(new Egg_Carton(row, col));
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs once for each move spent, after the tap's hits: timer bombs count down, and ice
        /// spreads when none was broken.
        /// </summary>
        internal void Obstacles_AfterMove()
        {
            // A move that met every goal wins the level, so no bomb goes off in it.
            if (!is_bomb_exploding && !_list_of_target.TrueForAll(t => t.Target_count == 0))
            {
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (_matrix[i, j].Contains("Bmb") && _bombMovesMatrix[i, j] > 0)
                        {
                            _bombMovesMatrix[i, j]--;
                            // The big bomb animation calls FailedGame when it ends
                            // (Xml_Animation.Update); one is enough.
                            if (_bombMovesMatrix[i, j] == 0 && !is_bomb_exploding)
                            {
                                is_bomb_exploding = true;
                                _xml_animations.Add(new Xml_Animation(i, j, "move_big_bomb", true));
                            }
                        }
                    }
                }
            }

            if (!isIceDeleted && _listOfIce.Count > 0)
            {
                Obstacles_SpreadIce();
            }
            isIceDeleted = false;
        }

        /// <summary>
        /// Ice left alone for a move freezes one plain block next to it.
        /// </summary>
        void Obstacles_SpreadIce()
        {
            List<Point> _cells = new List<Point>();
            for (int i = 0; i < _listOfIce.Count; i++)
            {
                for (int k = 0; k < _sides.Length; k++)
                {
                    int row = _listOfIce[i].X + _sides[k].X;
                    int col = _listOfIce[i].Y + _sides[k].Y;
                    if (row >= 0 && row < rows && col >= 0 && col < cols && _matrix[row, col].Length == 11 && _matrix[row, col].StartsWith("Move_Block"))
                    {
                        _cells.Add(new Point(row, col));
                    }
                }
            }
            if (_cells.Count > 0)
            {
                Point cell = _cells[ran.Next(0, _cells.Count)];
                _matrix[cell.X, cell.Y] = "Fixed_Ice";
                _listOfIce.Add(cell);
                _xml_animations.Add(new Xml_Animation(cell.X, cell.Y, "ice_create", true));
            }
        }

        /// <summary>
        /// Runs when nothing falls or flies; true when it changed the board (or waits on a rotor).
        /// The fixed items' queued work runs; toys (and the
        /// gingerbread man and teddy box, which no hit clears either) that reached the lowest cell
        /// of their column leave the board and count toward their goal; stacks may be hit again;
        /// timer bombs that fell in get their moves.
        /// </summary>
        internal bool Obstacles_AfterBoardSettled()
        {
            bool changed = rotor_wait > 0 || _list_of_matrix_update.Count > 0;

            // The fixed items do the work their hits queued, by a move or a tool.
            for (int i = 0; i < _list_of_matrix_update.Count; i++)
            {
                _list_of_matrix_update[i].Update();
            }
            _list_of_matrix_update.Clear();

            for (int i = 0; i < _listOfStack.Count; i++)
            {
                _listOfStack[i]._is_adjacent_touch = false;
            }

            for (int j = 0; j < cols; j++)
            {
                int row = rows - 1;
                while (row >= 0 && _matrix[row, j] == "None")
                {
                    row--;
                }
                if (row >= 0 && (_matrix[row, j].StartsWith("Move_Toy") || _matrix[row, j] == "Move_Ginger" || _matrix[row, j] == "Move_Teddy_Box"))
                {
                    // The teddy box counts toward the "Box_Teddy" goal; the others by their name.
                    string goal = _matrix[row, j] == "Move_Teddy_Box" ? "Box_Teddy" : _matrix[row, j];
                    int pos = -1;
                    if (ResourcesToCollect(goal, out pos))
                    {
                        _listOfCollect.Add(new Collect(row, j, pos));
                    }
                    _matrix[row, j] = "Blank";
                    changed = true;
                }
            }

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j].Contains("Bmb") && _bombMovesMatrix[i, j] == -1)
                    {
                        _bombMovesMatrix[i, j] = timer_bomb_moves;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// To be called for each cell of a tapped group before it is cleared: a rotor beside it
        /// takes a leaf of the group's colour (the last character of the piece name).
        /// </summary>
        internal void Obstacles_Matched(int row, int col, string name)
        {
            string color = name[name.Length - 1] + "";
            for (int k = 0; k < _sides.Length; k++)
            {
                int r = row + _sides[k].X, c = col + _sides[k].Y;
                if (r >= 0 && r < rows && c >= 0 && c < cols && _matrix[r, c] == "Fixed_Rotor")
                {
                    rotor_wait = 20;
                }
            }
            for (int i = 0; i < _listOfRotor.Count; i++)
            {
                _listOfRotor[i].CheckForAdjacentColor(row - 1, col, color, name);
                _listOfRotor[i].CheckForAdjacentColor(row + 1, col, color, name);
                _listOfRotor[i].CheckForAdjacentColor(row, col - 1, color, name);
                _listOfRotor[i].CheckForAdjacentColor(row, col + 1, color, name);
            }
        }

        internal void Obstacles_Update(GameTime gameTime)
        {
            if (rotor_wait > 0)
            {
                rotor_wait--;
            }
            for (int i = 0; i < _listOfRotor.Count; i++)
            {
                if (_listOfRotor[i].Update(screenManager.tweenManager))
                {
                    _listOfRotor.RemoveAt(i);
                    i--;
                }
            }
        }

        internal void Obstacles_Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    Vector2 centre = new Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2);
                    if (_Bubble_matrix[i, j])
                    {
                        spriteBatch.Draw(game_elements, centre, _sprites["Bubble"]._source, Color.White, _sprites["Bubble"].angle, _sprites["Bubble"].center, 0.5f, SpriteEffects.None, 0);
                    }
                    if (_matrix[i, j].Contains("Bmb") && _bombMovesMatrix[i, j] >= 0)
                    {
                        // The moves left, in the digits of the bomb's colour.
                        string count = _bombMovesMatrix[i, j].ToString();
                        string color = _timer_bomb_moves_color[Convert.ToInt32(_matrix[i, j][_matrix[i, j].Length - 1] + "") - 1];
                        for (int k = 0; k < count.Length; k++)
                        {
                            string key = color + count[k];
                            spriteBatch.Draw(num_show, centre + new Vector2((k * 2 - count.Length + 1) * 6, 0), _sprites[key]._source, Color.White, _sprites[key].angle, _sprites[key].center, 0.6f, SpriteEffects.None, 0);
                        }
                    }
                }
            }
            for (int i = 0; i < _listOfBowling.Count; i++)
            {
                _listOfBowling[i].Draw(spriteBatch);
            }
            for (int i = 0; i < _listOfStack.Count; i++)
            {
                _listOfStack[i].Draw(spriteBatch);
            }
            for (int i = 0; i < _listOfStatue.Count; i++)
            {
                _listOfStatue[i].Draw(spriteBatch);
            }
            for (int i = 0; i < _list_of_fixed_items.Count; i++)
            {
                _list_of_fixed_items[i].Draw(spriteBatch);
            }
            for (int i = 0; i < _listOfRotor.Count; i++)
            {
                _listOfRotor[i].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Soap that bursts leaves a bubble over each cell around it that can hold a piece.
        /// </summary>
        public void Generate_Bubble(int row, int col)
        {
            for (int i = row - 1; i <= row + 1; i++)
            {
                for (int j = col - 1; j <= col + 1; j++)
                {
                    if (i >= 0 && i < rows && j >= 0 && j < cols && (i != row || j != col) && _matrix[i, j] != "None" && !_matrix[i, j].StartsWith("Fixed"))
                    {
                        _Bubble_matrix[i, j] = true;
                    }
                }
            }
        }

        /// <summary>
        /// A hat taken off leaves a block of a random colour of the level (_initial_indexes).
        /// </summary>
        public void AssignRandomValue(int row, int col)
        {
            _matrix[row, col] = "Move_Block" + _initial_indexes[ran.Next(0, _initial_indexes.Count)];
        }
    }
}
