using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// A nut cannon ("Fixed_Canon" cells). Each hit shoots a nut ("Move_Beach") onto a plain block
    /// somewhere on the board; clearing the nut counts toward the "Move_Beach" goal.
    /// </summary>
    class Canon : FixedItem
    {
        public Canon(int _row, int _col) : base(_row, _col, Work.NutCreate, "Fixed_Canon")
        {
        }

        public void Nut_Code()
        {
            List<Point> _blocks = PlainBlocks();
            if (_blocks.Count > 0)
            {
                Point cell = _blocks[GamePlay.ran.Next(0, _blocks.Count)];
                GamePlay._matrix[cell.X, cell.Y] = "Move_Beach";
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + cell.Y * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + cell.X * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
            }
        }
    }
}
