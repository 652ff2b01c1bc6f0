/*
 * Keeps one grid cell (row, col), a Work kind and an index into
 * GamePlay.Instance._list_of_fixed_items. Update picks the fixed-item type that matches the Work
 * kind, casts the list entry at that index to it and runs that item's creation routine (rocket
 * toy, bubble, nut or egg).
 */
using TweenEngine;
using TweenAccesors;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Toy_Blast.Code_Files.Fixed_Items;

namespace Toy_Blast
{
    class MatrixUpdateObjects
    {
        public int row, col;
        Work work;
        int object_number;
        public bool can_remove;

        public MatrixUpdateObjects(int _row, int _col, Work _work,int object_in_list=-1)
        {
            row = _row;
            col = _col;
            work = _work;
            // object_in_list defaults to -1, but every handled Work kind uses it as a list index,
            // so those kinds need a real index.
            object_number = object_in_list;
        }

        public void Update()
        {
            // A Work value with no case does nothing, and a list entry whose type does not match
            // the cast throws InvalidCastException.
            switch (work)
            {
                case Work.RocketToy:
                    LaunchPad _pad = (LaunchPad)GamePlay.Instance._list_of_fixed_items[object_number];
                    _pad.Rocket_Toy_Creation();
                    break;
                case Work.BubbleWasher:
                    Washer _washer = (Washer)GamePlay.Instance._list_of_fixed_items[object_number];
                    _washer.Bubble_Code();
                    break;
                case Work.NutCreate:
                    Canon _Canon = (Canon)GamePlay.Instance._list_of_fixed_items[object_number];
                    _Canon.Nut_Code();
                    break;
                case Work.EggCreate:
                    Egg_Carton _egg_carton = (Egg_Carton)GamePlay.Instance._list_of_fixed_items[object_number];
                    _egg_carton.Egg_Code();
                    break;
            }
        }
    }
}
