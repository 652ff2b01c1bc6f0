/*
 * Resolves queued hits on board cells, where each cell is a name string in the shared
 * GamePlay._matrix. Update waits a set number of calls and then resolves the cell. Power pieces
 * are only collected and blanked; every other cell goes to DeleteBlockFromList, and the block then
 * drops its own entry from _listOfMatchedBlock. DeleteBlockFromList moves the cell one step along
 * its state chain (caged to free, layered to fewer layers, closed to open) or blanks it. Along the
 * way it queues Collect animations for goals found by ResourcesToCollect, plus particle effects
 * and sounds. The shared _is_adjacent_touch grid stops the same cell being hit twice while its
 * flag stays set.
 */
using Microsoft.Xna.Framework;
using System;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Block : Shared.StaticThing
    {
        #region variables

        /// <summary>
        /// Board coordinates that index GamePlay._matrix and the per-cell grids on
        /// GamePlay.Instance. Update and the helpers read the backing fields directly rather than
        /// the properties.
        /// </summary>
        private int _Row;

        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        private int _Col;

        public int Col
        {
            get { return _Col; }
            set { _Col = value; }
        }


        /// <summary>
        /// Set by the first constructor and empty unless a value is passed; the delayed constructor
        /// leaves it null.
        /// </summary>
        public string attaching_object;

        /// <summary>
        /// Number of Update calls that return early before the cell is resolved. It is zero under
        /// the first constructor, so the first Update call acts at once.
        /// </summary>
        int max_delay;
        /// <summary>
        /// Counts the early-return calls made so far; it starts at zero and grows by one per call
        /// until it reaches max_delay.
        /// </summary>
        int delay;

        #endregion
        
        /// <summary>
        /// Builds a hit that resolves on the first Update call, because max_delay stays zero.
        /// </summary>
        public Block(int row, int col, string _attached_with = "")
        {
            _Row = row;

            _Col = col;

            attaching_object = _attached_with;
        }

        /// <summary>
        /// Builds a hit that resolves after a delay. With delay 2, the first two Update calls only
        /// increment the counter and the third call resolves the cell.
        /// </summary>
        public Block(int row, int col, int delay)
        {
            _Row = row;

            _Col = col;

            max_delay = delay;
        }
        /// <summary>
        /// Resolves this block's cell once the delay has run out, then removes the block from
        /// _listOfMatchedBlock at index remove. The caller must pass this block's current index in
        /// that list.
        /// </summary>
        public void Update(int remove)
        {
            // While waiting, the method returns before the list removal, so the block stays queued
            // and is called again.
            if(delay < max_delay)
            {
                delay++;
                return;
            }
            // The name is read when the delay ends, not when the block was built, so whatever the
            // cell holds at that moment is what gets resolved.
            string _name = GamePlay._matrix[_Row, _Col];

            int pos = -1;

            // A bomb reached through Update is counted toward its goal and blanked, but
            // BombGemDeletion is not run here, unlike the bomb case in DeleteBlockFromList.
            if (_name == "Move_Bomb_Blast")
            {
                if (ResourcesToCollect(_name, out pos))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_Row, _Col, pos));
                }
                GamePlay._matrix[_Row, _Col] = "Blank";

                CheckForBubble(_Row, _Col);
            }
            else if(_name == "Move_Vertical_Blast")
            {
                // Vertical and horizontal blasts both count toward the shared "H_V_Blast" goal.
                if (ResourcesToCollect("H_V_Blast", out pos))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_Row, _Col, pos));
                }
                GamePlay._matrix[_Row, _Col] = "Blank";

                CheckForBubble(_Row, _Col);
            }
            else if(_name == "Move_Horizontal_Blast")
            {
                if (ResourcesToCollect("H_V_Blast", out pos))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_Row, _Col, pos));
                }
                GamePlay._matrix[_Row, _Col] = "Blank";

                CheckForBubble(_Row, _Col);
            }
            else if(_name.Contains("Move_Color"))
            {
                // The last character of the name picks the colour. It forms the image key
                // "Move_Color_Blast_" + color, so the name must end in a character for which that
                // key exists.
                string color = _name[_name.Length - 1] + "";

                // The collect animation starts from the cell centre in screen space, using the
                // matching colour's image. With leftGap 20, imageWidth 60 and column 2, x is 20 +
                // 120 + 30 = 170; y is worked out the same way from upperGap, imageHeight and the
                // row.
                if (ResourcesToCollect("Collect_Color_Blast", out pos))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(new Vector2(GamePlay.leftGap + _Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + GamePlay.imageHeight * _Row + GamePlay.imageHeight / 2), pos,
                        13,GamePlay.Instance._image_mapping_data["Move_Color_Blast_" + color].image_name,0.5f));
                }
                GamePlay._matrix[_Row, _Col] = "Blank";

                CheckForBubble(_Row, _Col);
            }
            else
            {
                // Every non-power cell gets the full hit logic, which may leave it in a new state
                // rather than blank.
                DeleteBlockFromList(_Row, _Col);
            }
            // This runs on every path past the delay check. Later entries shift down by one, so a
            // caller walking the list forward has to allow for the removed slot.
            GamePlay.Instance._listOfMatchedBlock.RemoveAt(remove);
        }

        /// <summary>
        /// Pops a bubble on the given cell if one is marked. It credits the "Bubble" goal when that
        /// goal exists, adds a burst effect and clears the mark.
        /// </summary>
        void CheckForBubble(int row, int col)
        {
            int idx = -1;

            if (GamePlay.Instance._Bubble_matrix[row, col])
            {
                if (ResourcesToCollect("Bubble", out idx))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(row,col, idx,13,"Bubble", GamePlay.Instance._image_mapping_data["Bubble"].scale));
                }

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", row, col,false));

                // Clearing the mark means a second call on the same cell finds no bubble and
                // credits nothing more.
                GamePlay.Instance._Bubble_matrix[row, col] = false;
            }
        }
        /// <summary>
        /// Applies one hit to the cell at (_row, _col) according to the name it holds. Most
        /// branches either rewrite the name to the next state or set it to "Blank". When
        /// notCheckPower is true, vertical and horizontal blasts are removed without firing their
        /// row or column blast; bomb and colour blasts are matched earlier or separately and still
        /// fire.
        /// </summary>
        public void DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            // The name is captured before any change, and the bubble check at the end still tests
            // this original name.
            string _name = GamePlay._matrix[_row, _col];

            // A cell whose flag is already set ignores further hits. Many branches below set the
            // flag so that one pass strips only one layer or state.
            if (GamePlay.Instance._is_adjacent_touch[_row, _col])
            {
                return;
            }

            // If any fixed item reports true from CheckForAdjacentColor for this cell and name,
            // the hit is handed over to it and the cell is left unchanged here.
            for (int j = 0; j < GamePlay.Instance._list_of_fixed_items.Count; j++)
            {
                if (GamePlay.Instance._list_of_fixed_items[j].CheckForAdjacentColor(_row,_col,"",_name))
                {
                    return;                    
                }
            }

            int pos;
            // Toy cells never reach the switch or the closing bubble check, because this branch
            // returns in every case.
            if (_name.Contains("Toy"))
            {
                // Only names whose first character is 'F' react; they turn into their "Move" form.
                // Any other toy is left as it is.
                if (_name[0] + "" == "F")
                {
                    // Unlike the other cage branches, this one either queues the Cage collect or
                    // plays the cage animation, never both.
                    if (ResourcesToCollect("Cage", out pos))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                    }
                    else
                    {
                        GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                    }
                    GamePlay.Instance.ice.PlaySound();

                    GamePlay._matrix[_row, _col] = _name.Replace("Fixed", "Move"); 
                }
                return;
            }

            switch (_name)
            {
                // These names are unaffected by a hit and return before the closing bubble check.
                case "None":
                case "Fixed_Rotor":
                case "Fixed_Igloo":
                case "Move_Teddy_Box":
                case "Move_Teddy":
                case "Move_Duck_No":
                case "Move_Ginger":
                    return;
                // A blank cell passes on to the bubble check, but that check only acts for names
                // containing "Move_Block", so nothing happens.
                case "Blank":
                    break;
                case "Move_Bomb_Blast":
                    {
                        // The flag and the blank are set before BombGemDeletion runs, so by then
                        // this cell already reads as touched and Blank.
                        GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                        if (ResourcesToCollect(_name, out pos))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                        }
                        GamePlay._matrix[_row, _col] = "Blank";

                        GamePlay.Instance.BombGemDeletion(_row, _col);
                    }
                    break;

                // An ice cell is cleared in one hit. Its goal collect, if any, uses the
                // constructor form taking 0 and true.
                case "Fixed_Ice":
                    {
                        GamePlay.Instance.web.PlaySound();

                        GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                        if (ResourcesToCollect(_name, out pos))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 0, true));
                        }

                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_name, _row, _col, false));

                        GamePlay._matrix[_row, _col] = "Blank";

                        // Only the first _listOfIce entry whose X equals the row and whose Y
                        // equals the column is removed; the break stops the search there.
                        for (int j = 0; j < GamePlay.Instance._listOfIce.Count; j++)
                        {
                            if (_row == GamePlay.Instance._listOfIce[j].X && _col == GamePlay.Instance._listOfIce[j].Y)
                            {
                                GamePlay.Instance._listOfIce.RemoveAt(j);
                                break;
                            }
                        }
                        GamePlay.Instance.isIceDeleted = true;
                    }
                    break;
                // Plain Fixed_Brick is the last layer of the brick chain and becomes Blank. This
                // case does not set the touch flag.
                case "Fixed_Brick":
                    {
                        if (ResourcesToCollect(_name, out pos))
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));

                        GamePlay.Instance.brick.PlaySound();
                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_name, _row, _col,false));
                        GamePlay._matrix[_row, _col] = "Blank";
                    }
                    break;
                // Any name that is itself a goal in _list_of_target takes the first branch and is
                // simply collected and blanked. The else-if chain below only runs for names that
                // are not goals, so adding a goal with one of those names skips its special
                // handling.
                default:
                    {
                        if (ResourcesToCollect(_name, out pos))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_name, _row, _col,false));

                            GamePlay._matrix[_row, _col] = "Blank";

                            // The board counter is raised for the name itself when it has a key.
                            // Otherwise Move_Ufo_Two credits Move_Ufo_One, and Fixed_Gum credits
                            // Move_Gum. The last two add nothing when the related key is absent.
                            if(GamePlay.Instance._max_element_in_board.ContainsKey(_name))
                            {
                                GamePlay.Instance._max_element_in_board[_name] += 1;
                            }
                            else if(_name == "Move_Ufo_Two")
                            {
                                if(GamePlay.Instance._max_element_in_board.ContainsKey("Move_Ufo_One"))
                                {
                                    GamePlay.Instance._max_element_in_board["Move_Ufo_One"] += 1;
                                }
                            }            
                            else if(_name == "Fixed_Gum")
                            {
                                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("gum", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Gum"))
                                {
                                    GamePlay.Instance._max_element_in_board["Move_Gum"] += 1;
                                }
                            }
                            
                        }
                        else if (_name == "Fixed_Bowling")
                        {
                            // Every bowling entry that reports this cell as adjacent is removed.
                            // The i-- keeps the loop from skipping the entry that shifts into the
                            // freed index.
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;


                            for (int i = 0; i < GamePlay.Instance._listOfBowling.Count; i++)
                            {
                                if (GamePlay.Instance._listOfBowling[i].CheckForAdjacent(_row, _col))
                                {
                                    GamePlay.Instance._listOfBowling.RemoveAt(i);
                                    i--;
                                }
                            }
                        }
                        else if (_name == "Fixed_Stack")
                        {
                            // Each stack entry not yet flagged is asked to check this cell; no
                            // entries are removed and the matrix is not changed here.
                            for (int i = 0; i < GamePlay.Instance._listOfStack.Count; i++)
                            {
                                if (!GamePlay.Instance._listOfStack[i]._is_adjacent_touch)
                                {
                                    GamePlay.Instance._listOfStack[i].CheckForAdjacent(_row, _col);
                                }
                            }
                        }
                        else if(_name == "Fixed_Ring")
                        {
                            // This works like the bowling case, but on _listOfStatue.
                            for (int i = 0; i < GamePlay.Instance._listOfStatue.Count; i++)
                            {
                                if (GamePlay.Instance._listOfStatue[i].CheckForAdjacent(_row, _col))
                                {
                                    GamePlay.Instance._listOfStatue.RemoveAt(i);
                                    i--;
                                }
                            }
                        }
                        else if (_name == "Move_Ufo_One")
                        {
                            // The first hit turns the cell into Move_Ufo_Two and marks
                            // _ufo_matrix. The set flag keeps a second hit in the same pass from
                            // collecting it.
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            GamePlay.Instance._ufo_matrix[_row, _col] = true;

                            GamePlay._matrix[_row, _col] = "Move_Ufo_Two";

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                        }
                        else if (_name == "Fixed_Brick_Layer_One")
                        {
                            // Layered bricks lose one layer per hit: Four becomes Three, Three
                            // becomes Two, Two becomes One, One becomes Fixed_Brick, and
                            // Fixed_Brick becomes Blank. Setting the flag limits each pass to a
                            // single step.
                            GamePlay.Instance.brick.PlaySound();
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 94, 93, 92, 94, 91, 90, 93, 92 }));
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Fixed_Brick";
                        }
                        else if (_name == "Fixed_Brick_Layer_Two")
                        {
                            GamePlay.Instance.brick.PlaySound();
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 109, 108, 107, 109, 106, 105, 108, 107 }));
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_One";
                        }
                        else if (_name == "Fixed_Brick_Layer_Three")
                        {
                            GamePlay.Instance.brick.PlaySound();
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 104, 103, 102, 104, 101, 100, 103, 102 }));
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Two";
                        }
                        else if (_name == "Fixed_Brick_Layer_Four")
                        {
                            GamePlay.Instance.brick.PlaySound();
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 99, 98, 97, 99, 96, 95, 98, 97 }));
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Three";
                        }
                        else if (_name == "Move_Easter_Egg")
                        {
                            // The Easter egg chain runs Fixed_Easter_Egg, then Move_Easter_Egg,
                            // then Move_Chocolate_Egg, then Blank, with one step per hit.
                            GamePlay.Instance.web.PlaySound();

                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 48, 49, 50, 51, 50, 48, 50, 51 }));
                            GamePlay._matrix[_row, _col] = "Move_Chocolate_Egg";
                        }
                        else if (_name == "Fixed_Easter_Egg")
                        {
                            // Breaking the cage frees the egg as Move_Easter_Egg; the cage
                            // animation plays whether or not a Cage goal exists.
                            if (ResourcesToCollect("Cage" , out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance.ice.PlaySound();
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));

                            GamePlay._matrix[_row, _col] = "Move_Easter_Egg";
                        }
                        else if (_name == "Fixed_Pig_Bank")
                        {
                            // The cage breaks to Move_Pig_Bank.
                            if (ResourcesToCollect("Cage", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                            GamePlay.Instance.ice.PlaySound();
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Move_Pig_Bank";
                        }
                        else if (_name == "Fixed_Thief_Pig")
                        {
                            // A caged thief pig first becomes Move_Thief_Pig; a later hit turns
                            // that into Move_Pig_Bank.
                            if (ResourcesToCollect("Cage", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance.ice.PlaySound();

                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));

                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Move_Thief_Pig";
                        }
                        else if (_name == "Move_Thief_Pig")
                        {
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_name, _row, _col, false));

                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Move_Pig_Bank";
                        }
                        else if (_name == "Fixed_Cage_Ice")
                        {
                            // This exact match has to come before the general "Cage" check below.
                            // Otherwise the name would become "Move_Block" followed by its last
                            // character.
                            GamePlay._matrix[_row, _col] = "Fixed_Ice";
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            if (ResourcesToCollect("Cage", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance.ice.PlaySound();
                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                        }
                        else if (_name == "Fixed_Beach")
                        {
                            // The cage breaks to Move_Beach; a later hit on Move_Beach blanks it
                            // in the inner switch.
                            if (ResourcesToCollect("Cage", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance.ice.PlaySound();
                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Move_Beach";
                        }
                        else if (_name == "Move_Pumpkin_One")
                        {
                            // Pumpkins take three hits: One becomes Two, Two becomes Three, and
                            // Three becomes Blank. The first two steps set the flag so that only
                            // one step happens per pass.
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Move_Pumpkin_Two";
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                        }
                        else if (_name == "Move_Pumpkin_Two")
                        {
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = "Move_Pumpkin_Three";
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                        }
                        else if (_name == "Move_Pumpkin_Three")
                        {
                            // The last pumpkin stage credits the "Pearl" goal and raises the
                            // Move_Pumpkin_One board counter when that key exists.
                            if (ResourcesToCollect("Pearl",out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos,13,"Pearl",0.67f));
                            }
                            if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Pumpkin_One"))
                            {
                                GamePlay.Instance._max_element_in_board["Move_Pumpkin_One"] += 1;
                            }

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                            GamePlay._matrix[_row, _col] = "Blank";
                        }
                        else if (_name == "Move_Duck_Yes")
                        {
                            // Move_Duck_Yes is collected under the "Move_Duck" goal and blanked,
                            // while Move_Duck_No is immune in the outer switch.
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 159, 160, 160, 159, 159, 159, 161 }));

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("duck", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                            if (ResourcesToCollect("Move_Duck", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }

                            GamePlay._matrix[_row, _col] = "Blank";
                        }               
                        else if(_name == "Move_Gum")
                        {
                            // Move_Gum turns into Fixed_Gum. Fixed_Gum is handled by the goal
                            // branch above when it is a goal; otherwise the inner default blanks
                            // it.
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("gum", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));

                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            GamePlay._matrix[_row, _col] = "Fixed_Gum";
                        }
                        else if (_name == "Move_Soap")
                        {
                            // The soap is blanked before Generate_Bubble is called on the same
                            // cell.
                            GamePlay._matrix[_row, _col] = "Blank";

                            // This += uses the indexer without a ContainsKey check, so the
                            // dictionary must already hold a "Move_Soap" key or a
                            // KeyNotFoundException is thrown.
                            GamePlay.Instance._max_element_in_board["Move_Soap"] += 1;
                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "bubble", true));
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] {115,114,113,114,113 }));

                            GamePlay.Instance.Generate_Bubble(_row, _col);
                        }
                        else if(_name == "Move_Cat_Close")
                        {
                            // A closed cat opens on the first hit, and the next hit collects it
                            // under "Move_Cat".
                            Shared.AudioManager.PlaySound("butterfly_glass");

                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            GamePlay._matrix[_row, _col] = "Move_Cat_Open";

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1,_row,_col,new int[] { 112, 111, 110, 112, 111, 110, 111 ,110 ,112}));
                        }
                        else if(_name == "Move_Cat_Open")
                        {
                            Shared.AudioManager.PlaySound("butterfly_glass");

                            int index = -1;

                            if(GamePlay.Instance.ResourcesToCollect("Move_Cat",out index))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row,_col,index));
                            }

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 112, 111, 110, 112, 111, 110,111,110,112 }));

                            GamePlay._matrix[_row, _col] = "Blank";
                        }
                        else if (_name.Contains("Cage"))
                        {
                            // Any other caged name becomes "Move_Block" plus its last character.
                            // For example, a name ending in '4' becomes "Move_Block4".
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            if (ResourcesToCollect("Cage", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance.ice.PlaySound();

                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));

                            GamePlay._matrix[_row, _col] = "Move_Block" + _name[_name.Length - 1];
                        }
                        else if (_name.Contains("Fixed_Brick_Block"))
                        {
                            // The collect uses the image and scale stored for this exact name in
                            // _image_mapping_data, so that key must exist.
                            GamePlay.Instance.colored_brick.PlaySound();

                            if (ResourcesToCollect("Colored_Brick", out pos))
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 13, GamePlay.Instance._image_mapping_data[_name].image_name, GamePlay.Instance._image_mapping_data[_name].scale));

                           // The last character must be a digit, or Convert.ToInt32 throws. Each
                           // digit picks a block of five frames: '1' gives 60 to 64, and '3' gives
                           // 60 + 2 * 5 = 70, so 70 to 74.
                           int firstFrame = 60 + (Convert.ToInt32(_name[_name.Length - 1] + "") - 1) * 5;

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(3, _row, _col, new int[] { firstFrame, firstFrame + 4, firstFrame + 2, firstFrame + 3, firstFrame + 4, firstFrame + 1, firstFrame + 4, firstFrame + 4 }));

                            GamePlay._matrix[_row, _col] = "Blank";
                        }
                        else if(_name.Contains("Bmb"))
                        {
                            // The bomb-moves entry for the cell is set to -1 and the cell is
                            // blanked.
                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "move_bomb_small", true));

                            GamePlay.Instance._bombMovesMatrix[_row, _col] = -1;

                            GamePlay._matrix[_row, _col] = "Blank";
                        }
                        else if (_name.Contains("Move_Hat"))
                        {
                            // The hat is collected under "Hat". The matrix is not set here; the
                            // cell is passed to AssignRandomValue instead.
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_name, _row, _col, false));

                            if (ResourcesToCollect("Hat", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos ,0 , true));
                            }

                            GamePlay.Instance.AssignRandomValue(_row, _col);
                        }
                        else if(_name.Contains("Jar"))
                        {
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            // A jar whose name starts with 'M' is collected and blanked. Any other
                            // jar is caged: the cage breaks and "Fixed" becomes "Move" in its
                            // name.
                            if(_name[0] + "" == "M")
                            {
                                if (ResourcesToCollect("Jar", out pos))
                                {
                                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 13, GamePlay.Instance._image_mapping_data[_name].image_name, GamePlay.Instance._image_mapping_data[_name].scale));
                                }

                                GamePlay._matrix[_row, _col] = "Blank";
                            }
                            else
                            {
                                if (ResourcesToCollect("Cage", out pos))
                                {
                                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                                }
                                GamePlay.Instance.ice.PlaySound();

                                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));

                                GamePlay._matrix[_row, _col] = _name.Replace("Fixed", "Move");
                            }
                        }
                        else if (_name.Contains("Fixed_Color"))
                        {
                            // A caged colour blast is freed as its Move_Color form; it does not
                            // fire on this hit.
                            if (ResourcesToCollect("Cage", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                            GamePlay.Instance.ice.PlaySound();
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay._matrix[_row, _col] = _name.Replace("Fixed", "Move");
                        }
                        else if (!notCheckPower && _name == "Move_Vertical_Blast")
                        {
                            // The line blasts fire only when notCheckPower is false. When it is
                            // true, they fall through to the inner default and are blanked with
                            // only a particle effect.
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            if (ResourcesToCollect("H_V_Blast", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay._matrix[_row, _col] = "Blank";

                            GamePlay.Instance.VerticalGemColumnBlast(_row, _col);
                        }
                        else if (!notCheckPower && _name == "Move_Horizontal_Blast")
                        {
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                            if (ResourcesToCollect("H_V_Blast", out pos))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                            }
                            GamePlay._matrix[_row, _col] = "Blank";

                            GamePlay.Instance.HorizontalGemRowBlast(_row, _col);
                        }
                        else if (_name.Contains("Move_Color"))
                        {
                            // Here the cell is only flagged, and its last character is passed as
                            // the colour to ColorBlastCode; the matrix is not changed in this
                            // branch.
                            GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                            GamePlay.Instance.ColorBlastCode(_row, _col, _name[_name.Length - 1] + "");
                        }
                        else if (_name.Contains("Fly"))
                        {
                            // Any name with a capital 'L' has "_Lock" removed from it and stays on
                            // the board. Other butterfly names are collected with their own image
                            // and blanked.
                            if (_name.Contains("L"))
                            {
                                GamePlay._matrix[_row, _col] = _name.Replace("_Lock", "");
                            }
                            else
                            {
                                if (ResourcesToCollect("ButterFly", out pos))
                                {
                                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos,13, GamePlay.Instance._image_mapping_data[_name].image_name,GamePlay.Instance._image_mapping_data[_name].scale));
                                }

                                GamePlay._matrix[_row, _col] = "Blank";
                            }
                        }
                        else if(_name.Contains("Shell"))
                        {
                            // A plain Move_Shell takes two hits. The first adds a suffix chosen at
                            // random from _initial_indexes, and the suffixed shell is then
                            // collected under "Shell".
                            if(_name == "Move_Shell")
                            {
                                // Next(0, Count) picks an index from 0 to Count - 1, so
                                // _initial_indexes must not be empty, or the indexing throws.
                                GamePlay._matrix[_row, _col] = "Move_Shell" + GamePlay.Instance._initial_indexes[Shared.MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                            }
                            else
                            {
                                if (ResourcesToCollect("Shell", out pos))
                                {
                                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos, 13, GamePlay.Instance._image_mapping_data[_name].image_name, GamePlay.Instance._image_mapping_data[_name].scale));
                                }

                                GamePlay._matrix[_row, _col] = "Blank";
                            }
                        }
                        else
                        {
                            switch (_name)
                            {
                                // These caged pieces break open to their Move form. For example,
                                // Fixed_Pumpkin_One becomes Move_Pumpkin_One and then follows the
                                // pumpkin chain.
                                case "Fixed_Horizontal_Blast":
                                case "Fixed_Vertical_Blast":
                                case "Fixed_Bomb_Blast":
                                case "Fixed_Crab":
                                case "Fixed_Pumpkin_One":
                                    if (ResourcesToCollect("Cage", out pos))
                                    {
                                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos));
                                    }
                                    GamePlay.Instance.ice.PlaySound();

                                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));

                                    GamePlay._matrix[_row, _col] = _name.Replace("Fixed", "Move");
                                    break;
                                case "Move_Beach":
                                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "acorn_explosion_", true));

                                    if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Beach"))
                                    {
                                        GamePlay.Instance._max_element_in_board["Move_Beach"] += 1;
                                    }

                                    GamePlay._matrix[_row, _col] = "Blank";
                                    break;
                                case "Move_Chocolate_Egg":
                                    {
                                        // The final egg stage credits the "Chicken" goal from the
                                        // cell centre and raises the Move_Easter_Egg board counter
                                        // when that key exists.
                                        GamePlay.Instance.web.PlaySound();

                                        int chicken = -1;

                                        if (GamePlay.Instance.ResourcesToCollect("Chicken", out chicken))
                                        {
                                            GamePlay.Instance._listOfCollect.Add(new Collect(new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2), chicken, 13, "Chicken", 1f));
                                        }

                                        GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 52, 53, 54, 52, 54, 54, 52, 54 }));

                                        GamePlay._matrix[_row, _col] = "Blank";

                                        if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Easter_Egg"))
                                        {
                                            GamePlay.Instance._max_element_in_board["Move_Easter_Egg"] += 1;
                                        }
                                    }
                                    break;
                                default:
                                    // Any name that none of the branches above match is blanked
                                    // with its own particle effect.
                                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_name, _row, _col, false));

                                    GamePlay._matrix[_row, _col] = "Blank";
                                    break;
                            }
                        }
                    }
                    break;
            }


            // The original name is tested here, so only cells that held a Move_Block piece before
            // the hit pop a bubble on their cell. Unlike CheckForBubble, this path also plays a
            // crush sound.
            if(GamePlay.Instance._Bubble_matrix[_row,_col])
            {
                if(_name.Contains("Move_Block"))
                {
                    if (ResourcesToCollect("Bubble", out pos))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, pos,13,"Bubble" ,GamePlay.Instance._image_mapping_data["Bubble"].scale));

                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", _row, _col,false));

                    GamePlay.Instance._Bubble_matrix[_row, _col] = false;

                    Shared.AudioManager.PlaySound("BubbleCrush");
                }
            }            
        }


        /// <summary>
        /// Does a linear search of _list_of_target for an entry whose Index equals the given key.
        /// On success it returns true with that entry's position; on a miss, including an empty
        /// list, it returns false with -1. With duplicate keys, the first match wins.
        /// </summary>
        bool ResourcesToCollect(string index, out int _pos)
        {
            _pos = -1;

            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                if (index == GamePlay.Instance._list_of_target[i].Index)
                {
                    _pos = i;
                    return true;
                }
            }
            return false;
        }                  
    }
}
