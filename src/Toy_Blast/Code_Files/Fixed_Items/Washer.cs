using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// A washing machine ("Fixed_Washer" cells). Each hit blows a bubble over a plain block
    /// somewhere on the board; popping it counts toward the "Bubble" goal.
    /// </summary>
    class Washer : FixedItem
    {
        public Washer(int _row, int _col) : base(_row, _col, Work.BubbleWasher, "Fixed_Washer")
        {
        }

        public void Bubble_Code()
        {
            List<Point> _blocks = PlainBlocks();
            _blocks.RemoveAll(p => GamePlay.Instance._Bubble_matrix[p.X, p.Y]);
            if (_blocks.Count > 0)
            {
                Point cell = _blocks[GamePlay.ran.Next(0, _blocks.Count)];
                GamePlay.Instance._Bubble_matrix[cell.X, cell.Y] = true;
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(cell.X, cell.Y, "bubble", true));
            }
        }
    }
}
