namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// A launch pad ("Fixed_LaunchPad" cells). Each hit launches a rocket toy, which flies from
    /// the pad to the "Move_Toy_Five" goal.
    /// </summary>
    class LaunchPad : FixedItem
    {
        public LaunchPad(int _row, int _col) : base(_row, _col, Work.RocketToy, "Fixed_LaunchPad")
        {
        }

        public void Rocket_Toy_Creation()
        {
            int index = -1;
            if (GamePlay.Instance.ResourcesToCollect("Move_Toy_Five", out index))
            {
                GamePlay.Instance._listOfCollect.Add(new Collect(position, index));
            }
        }
    }
}
