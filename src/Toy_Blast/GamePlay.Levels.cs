namespace Toy_Blast
{
    partial class GamePlay
    {
        /// <summary>
        /// Runs when a level's panel opens, before the level is loaded, and again the first time
        /// the board is shown. It only maps the map's levels onto the layouts, so it neither undoes
        /// the level just loaded nor changes the touch gestures.
        /// </summary>
        public override void Initialize()
        {
            // Map level n to layout (n - 1) % LayoutCount + 1: the layouts repeat over the 1140
            // levels of the map.
            valid_levels = new int[1140];
            for (int i = 0; i < valid_levels.Length; i++)
            {
                valid_levels[i] = i % LevelMatrix.LayoutCount + 1;
            }
        }
    }
}
