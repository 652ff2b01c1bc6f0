/*
 * Builds the starting state of a level inside shared GamePlay fields and collections. copyArray
 * takes the board size from a 2-D array, copies its values and clears every per-cell flag matrix,
 * while the other methods append targets, move-name strings, initial codes and crystal codes to
 * GamePlay's lists. CreateRandomList fills an array with distinct random numbers below a limit.
 * Nothing here stores state of its own except the running elementNo counter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Toy_Blast
{
    public partial class LevelMatrix
    {
        /// <summary>
        /// Running number given to each target in AddCollectiable and raised after each one;
        /// nothing here resets it, so it keeps counting across calls on the same instance.
        /// </summary>
        int elementNo;
        public static LevelMatrix Instance { private set; get; }
        private void AddMaxElement(string matrix_index, int max_element_in_board)
        {
            GamePlay.Instance._max_element_in_board.Add(matrix_index, max_element_in_board);
        }      
        /// <summary>
        /// Board size comes from realArray, but the GamePlay matrices it writes into are not
        /// resized here, so they must already be at least ROWS by COLS or the indexing throws.
        /// </summary>
        private static void copyArray(int[,] realArray)
        {
            int ROWS = realArray.GetLength(0);
            int COLS = realArray.GetLength(1);
            GamePlay.rows = ROWS;
            GamePlay.cols = COLS;
            // Starting a new board also sets the move count back to zero.
            GamePlay.moves = 0;

            for (int i = 0; i < GamePlay.rows; i++)
            {
                for (int j = 0; j < GamePlay.cols; j++)
                {
                    GamePlay.virtualMatrix[i, j] = realArray[i, j];
                    // Every cell is reset, not just ones with content, so flags left over from an
                    // earlier board cannot leak into this one.
                    GamePlay.Instance._bombMovesMatrix[i,j] = -1;
                    GamePlay.Instance._Bubble_matrix[i, j] = false;                    
                    GamePlay.Instance._ufo_matrix[i, j] = false;
                    GamePlay.Instance._is_toy_matrix[i, j] = false;
                    GamePlay._block_type_matrix[i, j] = "";
                }
            }
        }
        private void AddCollectiable(int index, int count, int _rotor_leaf = 0)
        {
            // For codes 69 and 479 the extra argument is also saved in a GamePlay static; the
            // Target still receives the same value and the unchanged count.
            if (index == 69)
            {
                GamePlay.rotor_leaf = _rotor_leaf;
            }
            else if (index == 479)
            {
                GamePlay.stack_ring_count = _rotor_leaf;
            }
            else if (index == 169)
            {
                // Integer division truncates before scaling: 25 gives 25/10 = 2, then 2 * 8 = 16;
                // any count below 10 becomes 0.
                count = count / 10 * 8;
            }
            GamePlay.Instance._list_of_target.Add(new Target(index, count, elementNo, _rotor_leaf));
            elementNo++;
        }
        public void Addindex_to_list(params int[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                // Exact codes are tested before the ranges, and a code that matches no branch is
                // skipped without any entry being added.
                if (list[i] >= 1 && list[i] <= 6)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Block" + list[i]);
                }
                else if (list[i] == 7)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Beach");
                }
                else if (list[i] == 47)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Thief_Pig");
                }
                else if (list[i] == 57)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Pig_Bank");
                }
                else if (list[i] == 67)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Easter_Egg");
                }
                else if (list[i] == 87)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Pumpkin_One");
                }
                else if (list[i] == 97)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Ufo_One");
                }
                else if (list[i] == 107)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Soap");
                }
                else if (list[i] == 117)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Gum");
                }
                else if (list[i] == 137)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Shell");
                }
                else if (list[i] == 48)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Cat_Close");
                }
                else if (list[i] == 58)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Cat_Open");
                }           
                else if (list[i] == 100)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Horizontal_Blast");
                }
                else if (list[i] == 200)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Vertical_Blast");
                }
                else if (list[i] == 300)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Bomb_Blast");
                }
                else if (list[i] >= 41 && list[i] <= 46)
                {
                    // The last digit of the code picks the variant, e.g. 43 adds
                    // "Move_Block_Crystal3"; the other range branches work the same way, as 84
                    // adds "Move_Jar4".
                    GamePlay.Instance._random_indexes.Add("Move_Block_Crystal" + (list[i] % 10));
                }
                else if (list[i] >= 31 && list[i] <= 36)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Hat" + (list[i] % 10));
                }
                else if (list[i] >= 21 && list[i] <= 26)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Block_Bmb" + (list[i] % 10));
                }
                else if (list[i] >= 81 && list[i] <= 86)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Jar" + (list[i] % 10));
                }
                else if (list[i] >= 91 && list[i] <= 96)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Fly_Lock" + (list[i] % 10));
                }
                else if (list[i] == 18)
                {
                    GamePlay.Instance._random_indexes.Add("Move_Toy_Two");
                }
            }
        }
        /// <summary>
        /// Codes are appended as given, in order, with duplicates kept.
        /// </summary>
        public void AddInitial_index_to_list(params int[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                GamePlay.Instance._initial_indexes.Add(list[i]);
            }
        }
        /// <summary>
        /// Same as the initial list: values are appended unchanged and duplicates are kept.
        /// </summary>
        public void AddCrystalIndex(params int[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                GamePlay.Instance._crystal_indexes.Add(list[i]);
            }
        }
        /// <summary>
        /// Fills array with distinct values from 0 to maxNum - 1 in random order; maxNum must be at
        /// least array.Length, otherwise a slot can never get a new value and the loop never ends.
        /// </summary>
        private static void CreateRandomList(int[] array,int maxNum)
        {
            int drawn = 0;
            bool isDuplicate;
            int i;
            for (i = 0; i < array.Length; i++)
            {
                // -1 marks an empty slot; it cannot collide with a drawn value because draws are
                // never negative.
                array[i] = -1;
            }
            drawn = 0;
            isDuplicate = false;
            int slot= 0;
            while (slot < array.Length)
            {
                // Draws repeat for the current slot until one is not found in any earlier slot.
                // For a length of 3 and maxNum 5, draws 2, 2, 4, 0 give [2, 4, 0], with the second
                // 2 rejected.
                while (array[slot] == -1)
                {
                    drawn = GamePlay.ran.Next(0, maxNum);
                    for (int j = 0; j < slot; j++)
                    {
                        if (drawn == array[j])
                        {
                            isDuplicate = true;
                            break;
                        }
                    }
                    if (isDuplicate)
                    {
                        // The flag is cleared so the next draw is judged on its own.
                        isDuplicate = false;
                    }
                    else
                    {
                        array[slot] = drawn;
                    }
                }
                slot++;

            }
        }
    }
}
