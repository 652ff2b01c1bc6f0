/*
 * Moves a rocket or blast line across the board and clears matched blocks it passes. Each Shooting
 * call steps the position toward final through NewMovement. While the bullet is still travelling,
 * Shooting then tests a small box at that position against every block in
 * GamePlay.Instance._listOfMatchedBlock. Hit blocks on the bullet's row or column are deleted and
 * removed from that shared list. NewMovement also spawns and fades smoke puffs, and
 * remove_line_now turns true only after arrival, once every puff has faded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    /// <summary>
    /// Directions 0 and 1 move along Y; directions 2 and 3 move along X.
    /// </summary>
    class VerticalBullet:Shared.StaticThing
    {
        /// <summary>
        /// Expected to be 0, 1, 2 or 3. Any other value leaves the bullet in place and never sets
        /// canDelete.
        /// </summary>
        public int direction;

        Vector2 fixedX;
        int bulletNumber;

        float rotation;

        float extra_x;
        float extra_y;
        float scale;

        /// <summary>
        /// Set by Shooting after arrival once no smoke is left; nothing here clears it.
        /// </summary>
        public bool remove_line_now;

        bool _show_rocket;

        /// <summary>
        /// Smoke puffs: X and Y are screen position, and Z is opacity, starting at 1 and falling by
        /// 0.05 per NewMovement call.
        /// </summary>
        List<Vector3> _smoke_positions = new List<Vector3>();
        float _smoke_scale;
        bool isCreateFog;
        /// <summary>
        /// Random sideways spread of the puffs: 10 with the rocket shown, 25 without.
        /// </summary>
        int fogRange;
        int texture_index;
        public Vector2 current;
        public Vector2 final;
        public Vector2 diff;

        public int rowIndex;
        public int colIndex;

        /// <summary>
        /// Step length per call; the constructor always sets it to 25.
        /// </summary>
        protected float speed;
        /// <summary>
        /// Set when the bullet reaches final. From then on it no longer moves or spawns smoke.
        /// </summary>
        public bool canDelete;

        /// <summary>
        /// When true, CheckForCollect writes "Blank" into the bullet's cell of GamePlay._matrix.
        /// </summary>
        bool can_blank;
        /// <summary>
        /// Gates the H_V_Blast collect check in CheckForCollect.
        /// </summary>
        bool isCheckForCollect;
        /// <summary>
        /// row and col are the bullet's own cell, compared with each hit block in Shooting.
        /// rocket_index picks the "assets_" sprite, and index 15 also raises the sprite scale to
        /// 0.75.
        /// </summary>
        public VerticalBullet(Vector2 inCurrent, Vector2 inFinal, int row, int col, float speed, int direction, int bullet_number,bool is_show_rocket,bool _create_fog,int rocket_index,bool _can_blank,bool _checkforcollect)
        {
            current = inCurrent;
            fixedX = inCurrent;
            final = inFinal;
            rowIndex = row;
            colIndex = col;
            this.speed = 25;
            this.direction = direction;
            bulletNumber = bullet_number;

            scale = 0.45f;


            remove_line_now = false;

            _show_rocket = is_show_rocket;
            isCreateFog = _create_fog;
            can_blank = _can_blank;
            isCheckForCollect = _checkforcollect;
            // Each direction sets the rocket sprite's rotation. Only direction 3 also shifts the
            // drawn sprite by half a cell width in X.
            if (direction == 0)
            {
                rotation = MathHelper.ToRadians(90);

                extra_x = 0;
                extra_y = 0;
            }
            else if (direction == 1)
            {
                rotation = MathHelper.ToRadians(-90);
                extra_x = 0;
                extra_y = 0;
            }
            else if (direction == 2)
            {
                rotation = MathHelper.ToRadians(0);
                extra_x = 0;
                extra_y = 0;

            }
            else if (direction == 3)
            {
                rotation = MathHelper.ToRadians(180);

                extra_x = GamePlay.imageWidth / 2;
                extra_y = 0;
            }
            // With the rocket shown, smoke is smaller and tighter (scale 0.75, spread 10);
            // otherwise it is larger and wider (scale 2, spread 25).
            if (is_show_rocket)
            {
                _smoke_scale = 0.75f;
                fogRange = 10;
            }
            else
            {
                _smoke_scale = 2f;
                fogRange = 25;
            }
            texture_index = rocket_index;

            if (rocket_index == 15)
            { scale = 0.75f; }
            
        }


        /// <summary>
        /// Moves along one axis only, using that axis's share of a 25-unit step toward final. If
        /// the remaining distance on that axis is not larger than the step, it snaps to final and
        /// sets canDelete. For example, X going from 100 to 160 with a 25 step in X gives 125, then
        /// 150, then snaps to 160. If current already equals final, the comparison fails and the
        /// bullet finishes at once.
        /// </summary>
        public void NewMovement()
        {
            if (!canDelete)
            {
                diff = final - current;
                diff.Normalize();
                diff = diff * speed;

                if (direction == 3 || direction == 2)
                {
                    if (Math.Abs(final.X - current.X) > Math.Abs(diff.X))
                    {
                        current.X += diff.X;
                    }
                    else
                    {
                        current.X = final.X;
                        canDelete = true;
                    }

                    if (isCreateFog)
                    {
                        // Ten puffs per moving call, each offset -5 to 24 along the path (Next(30)
                        // - 5) and -fogRange to fogRange - 1 across it.
                        for (int i = 0; i < 10; i++)
                        {
                            Vector3 puff = new Vector3(current.X, current.Y, 1.0f);
                            puff.X += Shared.MainPage.ran.Next(30) - 5;
                            puff.Y += Shared.MainPage.ran.Next(-fogRange, fogRange);

                            _smoke_positions.Add(puff);
                        }
                    }
                }
                else if (direction == 0 || direction == 1)
                {
                    if (Math.Abs(final.Y - current.Y) > Math.Abs(diff.Y))
                    {
                        current.Y += diff.Y;
                    }
                    else
                    {
                        current.Y = final.Y;
                        canDelete = true;
                    }

                    if (isCreateFog)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            Vector3 puff = new Vector3(current.X, current.Y, 1.0f);
                            puff.X += (Shared.MainPage.ran.Next(-fogRange, fogRange));
                            puff.Y += Shared.MainPage.ran.Next(30) - 5;

                            _smoke_positions.Add(puff);
                        }
                    }
                }
            }

            // Fading runs on every call, including after arrival, so a puff lasts about 20 calls.
            // Removal steps i back so the next puff is not skipped.
            for(int i=0;i<_smoke_positions.Count;i++)
            {
                if(_smoke_positions[i].Z-0.05f>0)
                {
                    Vector3 puff = _smoke_positions[i];
                    puff.Z -= 0.05f;
                    _smoke_positions[i] = puff;
                }
                else
                {
                    _smoke_positions.RemoveAt(i);
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
                for (int i = 0; i < _smoke_positions.Count; i++)
                {
                    // Puff opacity is Z, so each puff fades as Z falls.
                    spriteBatch.Draw(GamePlay.Instance.game_assets, new Vector2(_smoke_positions[i].X,_smoke_positions[i].Y), GamePlay._sprites["assets_6"]._source, Color.White * _smoke_positions[i].Z, 0, GamePlay._sprites["assets_6"].center, _smoke_scale, SpriteEffects.None, 0f);
                }
            // The rocket sprite is drawn over the smoke and only when enabled.
            if (_show_rocket)
            {
                spriteBatch.Draw(GamePlay.Instance.game_assets, current + new Vector2(extra_x, extra_y), GamePlay._sprites["assets_"+texture_index]._source, Color.White, rotation, GamePlay._sprites["assets_" + texture_index].center, scale, SpriteEffects.None, 0f);
            }

        }

        /// <summary>
        /// Must be called each frame. It moves first, then either waits for the smoke to clear or
        /// tests collisions at the new position. The call that snaps the bullet onto final takes
        /// the first branch, so no collision test is made at the final position.
        /// </summary>
        public void Shooting(GameTime gametime)
        {


            NewMovement();
            if(canDelete)
            {
                // remove_line_now turns true only once the last puff has faded, and stays true
                // afterwards.
                if(!remove_line_now && _smoke_positions.Count==0)
                {
                    remove_line_now = true;
                }
                
            }
            else
            {
                // Walks the shared list in place, and each removal steps i back so the following
                // block is still checked.
                for (int i = 0; i < GamePlay.Instance._listOfMatchedBlock.Count; i++)
                {
                    // Formating Grid rectangle

                    Rectangle gridRect = new Rectangle(GamePlay.leftGap + (GamePlay.Instance._listOfMatchedBlock[i].Col * GamePlay.imageWidth) + (GamePlay.imageWidth / 2),
                        GamePlay.upperGap + (GamePlay.Instance._listOfMatchedBlock[i].Row * GamePlay.imageHeight) + (GamePlay.imageHeight / 2), 15, 15);

                    // Formating Bullet Rectangle

                    Rectangle bRect = new Rectangle((int)(current.X), (int)(current.Y), 15, 15);
                    // Both boxes are 15 by 15. The block's box starts at its cell centre: leftGap
                    // + col * imageWidth + imageWidth / 2 across, and the same pattern with
                    // upperGap and imageHeight down. The bullet's box starts at current.
                    if (bRect.Intersects(gridRect))
                    {
                        // A hit counts only for blocks on the bullet's row or column; blocks hit
                        // anywhere else stay in the list.
                        if (rowIndex == GamePlay.Instance._listOfMatchedBlock[i].Row)
                        {
                            if (_show_rocket)
                            {
                                // Only the block at the bullet's own cell, with the rocket shown,
                                // runs CheckForCollect and is deleted with true. Every other
                                // counted hit is deleted with false.
                                if (colIndex == GamePlay.Instance._listOfMatchedBlock[i].Col)
                                {
                                    CheckForCollect();
                                    GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[i].Row, GamePlay.Instance._listOfMatchedBlock[i].Col, true);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                                    i--;
                                }
                                else
                                {
                                    GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[i].Row, GamePlay.Instance._listOfMatchedBlock[i].Col, false);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                                    i--;
                                }
                            }
                            else
                            {
                                GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[i].Row, GamePlay.Instance._listOfMatchedBlock[i].Col, false);
                                GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                                i--;
                            }

                        }
                        else if (colIndex == GamePlay.Instance._listOfMatchedBlock[i].Col)
                        {
                            if (_show_rocket)
                            {
                                if (rowIndex == GamePlay.Instance._listOfMatchedBlock[i].Row)
                                {
                                    CheckForCollect();
                                    GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[i].Row, GamePlay.Instance._listOfMatchedBlock[i].Col, true);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                                    i--;
                                }
                                else
                                {
                                    GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[i].Row, GamePlay.Instance._listOfMatchedBlock[i].Col, false);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                                    i--;
                                }
                            }
                            else
                            {
                                GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[i].Row, GamePlay.Instance._listOfMatchedBlock[i].Col, false);
                                GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                                i--;
                            }
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Works on the bullet's own cell (rowIndex, colIndex). Shooting calls it only when the hit
        /// block sits in that cell.
        /// </summary>
        void CheckForCollect()
        {
            int indexx = -1;
            // Without braces, the nested if makes ResourcesToCollect run only when
            // isCheckForCollect is true. A true result queues a Collect using the index it
            // returns.
            if(isCheckForCollect)
            if (GamePlay.Instance.ResourcesToCollect("H_V_Blast", out indexx))
            {
                 GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, indexx, 0, false));
            }

            // A bubble over a moving block is handled once: it may queue a Bubble collect, always
            // starts a particle effect, and has its flag cleared so later hits skip it.
            if(GamePlay.Instance._Bubble_matrix[rowIndex,colIndex]==true&&GamePlay._matrix[rowIndex,colIndex].Contains("Move_Block"))
            {
                if (GamePlay.Instance.ResourcesToCollect("Bubble", out indexx))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, indexx, 0, false));
                }


                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", rowIndex, colIndex, false));


                GamePlay.Instance._Bubble_matrix[rowIndex, colIndex] = false;


            }
            // Blanking comes last so the Move_Block test above still reads the cell's previous
            // content.
            if (can_blank)
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
        }
    }
}
