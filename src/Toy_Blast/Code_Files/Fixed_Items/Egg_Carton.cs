using Microsoft.Xna.Framework.Graphics;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// An egg carton ("Fixed_Egg_Carton" cells) holding six eggs. Each hit breaks one: the
    /// "broke_egg2_0" animation plays over the carton and a chick comes out of it at the end,
    /// counting toward the "Chicken" goal (Xml_Animation.UpdateForComplete). The empty carton
    /// frees its cells.
    /// </summary>
    class Egg_Carton : FixedItem
    {
        int eggs = 6;

        public Egg_Carton(int _row, int _col) : base(_row, _col, Work.EggCreate, "Fixed_Egg_Carton")
        {
        }

        public void Egg_Code()
        {
            // Hits queued in the same move as the last egg find the carton empty.
            if (eggs > 0)
            {
                eggs--;
                GamePlay.Instance.web.PlaySound();
                GamePlay.Instance._xml_animations_to_complete.Add(new Xml_Animation(position, "broke_egg2_0", true));
                if (eggs == 0)
                {
                    ClearCells();
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            if (!is_empty)
            {
                GamePlay.Instance.DrawNumber(eggs.ToString(), "level_", position, 0.6f);
            }
        }
    }
}
