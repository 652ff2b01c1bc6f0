using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using TweenEngine;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;

namespace Toy_Blast
{
    /// <summary>
    /// The board screen. One shared instance holds the loaded sheets and the state of the level in
    /// play; the other classes reach it through Instance.
    /// </summary>
    partial class GamePlay : GameScreen
    {
        static GamePlay _instance;

        public static GamePlay Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GamePlay();
                return _instance;
            }
        }

        #region Sheets and assets

        public static Dictionary<string, SpriteReader.SpriteFrame> _sprites = new Dictionary<string, SpriteReader.SpriteFrame>();
        public Dictionary<string, ImageMappingData> _image_mapping_data = new Dictionary<string, ImageMappingData>();
        public Texture2D game_elements, game_assets, dialog, game_22, num_show;
        public Texture2D[] _animation_assets;
        /// <summary>The particle sheet (particle.xml) the board's particle effects are drawn from.</summary>
        public Texture2D particle_sheet;
        public Dictionary<string, Spine.SkeletonData> _skeletonData = new Dictionary<string, Spine.SkeletonData>();
        public AudioEffect ice, web, brick, colored_brick;
        AudioEffect match = new AudioEffect("match", 3);
        public string[] _blocks_color;
        public string[] _timer_bomb_moves_color;
        public float scale_for_orientation = 1f;
        public Penguin_Rescue.SpineAnimation _video_ad;
        /// <summary>The panda beside the score; it starts over with each level and each moves bought.</summary>
        public GamePets panda_game;

        #endregion

        #region Board geometry and level data

        public static int imageWidth, imageHeight, leftGap, upperGap;
        public static int rows, cols;
        public static string[,] _matrix;
        public static int[,] virtualMatrix;
        public static string[,] _block_type_matrix;
        public static int moves;
        public static int rotor_leaf, stack_ring_count;
        public static Random ran = new Random();
        public static int bottom_powers_down_shift;

        public int[] valid_levels;
        public bool[,] _is_adjacent_touch;
        public bool[,] _Bubble_matrix;
        public bool[,] _ufo_matrix;
        public bool[,] _is_toy_matrix;
        public int[,] _bombMovesMatrix;
        public List<string> _random_indexes = new List<string>();
        public List<int> _initial_indexes = new List<int>();
        public List<int> _crystal_indexes = new List<int>();
        public Dictionary<string, int> _max_element_in_board = new Dictionary<string, int>();

        #endregion

        #region What the board holds while a level is played

        public List<Target> _list_of_target = new List<Target>();
        public List<Collect> _listOfCollect = new List<Collect>();
        public List<SuperNova_Particle_Effect> _supernova_particle_effects = new List<SuperNova_Particle_Effect>();
        public List<Block> _listOfMatchedBlock = new List<Block>();
        public List<Xml_Animation> _xml_animations = new List<Xml_Animation>();
        public List<Xml_Animation> _xml_animations_to_complete = new List<Xml_Animation>();
        public List<Tick> _list_of_tick = new List<Tick>();
        public List<ShowPoints> listOfMovingScore = new List<ShowPoints>();
        public List<ProjectileMotion> listOfProjectileStone = new List<ProjectileMotion>();
        public List<SpineAnimation> _listOfSpineAnimations = new List<SpineAnimation>();
        public List<FixedItem> _list_of_fixed_items = new List<FixedItem>();
        public List<Bowling_Board> _listOfBowling = new List<Bowling_Board>();
        public List<StackItem> _listOfStack = new List<StackItem>();
        public List<StatueItem> _listOfStatue = new List<StatueItem>();
        public List<Point> _listOfIce = new List<Point>();
        public bool isIceDeleted;
        public List<VerticalBullet> _listOfBullets = new List<VerticalBullet>();

        /// <summary>How far above its cell a falling piece is drawn; it closes at fall_speed a frame.</summary>
        float[,] _fall_offset;
        const float fall_speed = 15f;

        /// <summary>The specials merged by a tap, fired by All_Blast_Action at _all_blast_cell.</summary>
        List<string> _all_blast;
        Point _all_blast_cell;

        static readonly Point[] _sides = { new Point(-1, 0), new Point(1, 0), new Point(0, -1), new Point(0, 1) };

        /// <summary>The game_assets sprite ("assets_4") the board's rockets are drawn with.</summary>
        const int rocket_index = 4;

        #endregion

        #region Score, moves, powers and the end of a level

        public static int levelNumber, levelScore, levelStar, starCount;
        public static float stepSize;
        public float bar_length, bar_total_width;
        public static bool canFinalTry;
        public static bool isGameSummaryPage;
        public static bool is_user_rewarded;
        public int retry_count;
        public bool canDetectTouch, canGoFurther;
        public bool[] is_power_active = new bool[5];
        public bool is_free_power;
        public string _free_power_string = "";

        bool is_game_over, is_move_spent, is_out_of_moves;

        #endregion

        GamePlay()
        {
            myGestureType = GestureType.Tap;
        }

        public override void LoadContent()
        {
            particle_sheet = LoadAsset<Texture2D>("particle");
        }

        /// <summary>
        /// Starts level GamePlay.levelNumber with a clear score, nothing moving and the obstacles
        /// and boosters set up. Play on the level panel shows the level the panel loaded (with the
        /// goals it showed); a retry loads it again as the panel does.
        /// </summary>
        public override void ReInitialize()
        {
            if (!LevelPage.camefromLevelPage)
            {
                _list_of_target.Clear();
                Initialize();
                LevelMatrix.Instance.Level(valid_levels[levelNumber - 1]);
            }
            _fall_offset = new float[rows, cols];

            _listOfCollect.Clear();
            _supernova_particle_effects.Clear();
            _listOfMatchedBlock.Clear();
            _xml_animations.Clear();
            _xml_animations_to_complete.Clear();
            _list_of_tick.Clear();
            listOfMovingScore.Clear();
            listOfProjectileStone.Clear();
            _listOfSpineAnimations.Clear();
            _listOfBullets.Clear();
            _all_blast = null;

            // The bar is full at 30 points for each piece the goals ask for; a cleared piece
            // scores 10, so clearing just the goals reaches about the first star.
            int goals = 0;
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                goals += _list_of_target[i].Target_count;
            }
            levelScore = 0;
            starCount = 0;
            levelStar = 0;
            bar_length = 0;
            bar_total_width = 150;
            stepSize = bar_total_width / (30f * goals);

            canFinalTry = false;
            isGameSummaryPage = false;
            canDetectTouch = false;
            is_game_over = false;
            is_move_spent = false;
            is_out_of_moves = false;

            panda_game.Initialize();
            Obstacles_Setup();
            Powers_Setup();
        }

        #region Update

        public override void Update(GameTime gameTime)
        {
            for (int i = _listOfCollect.Count - 1; i >= 0; i--)
                _listOfCollect[i].Update(i);
            for (int i = _supernova_particle_effects.Count - 1; i >= 0; i--)
                _supernova_particle_effects[i].Update(gameTime, i);
            for (int i = _xml_animations.Count - 1; i >= 0; i--)
                _xml_animations[i].Update(i);
            for (int i = _xml_animations_to_complete.Count - 1; i >= 0; i--)
                _xml_animations_to_complete[i].UpdateForComplete(i);
            for (int i = 0; i < _list_of_tick.Count; i++)
                _list_of_tick[i].Update(i);
            for (int i = listOfMovingScore.Count - 1; i >= 0; i--)
                listOfMovingScore[i].Update();
            for (int i = listOfProjectileStone.Count - 1; i >= 0; i--)
                listOfProjectileStone[i].Update();
            for (int i = _listOfSpineAnimations.Count - 1; i >= 0; i--)
            {
                _listOfSpineAnimations[i].Update(gameTime);
                if (_listOfSpineAnimations[i].is_finished)
                    _listOfSpineAnimations.RemoveAt(i);
            }
            for (int i = 0; i < _list_of_target.Count; i++)
                _list_of_target[i].Update();
            panda_game.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);

            // A rocket clears the blocks of its line as it reaches them, so the queued blocks wait
            // while any rocket flies.
            for (int i = _listOfBullets.Count - 1; i >= 0; i--)
            {
                _listOfBullets[i].Shooting(gameTime);
                if (_listOfBullets[i].remove_line_now)
                    _listOfBullets.RemoveAt(i);
            }
            if (_listOfBullets.Count == 0)
            {
                for (int i = _listOfMatchedBlock.Count - 1; i >= 0; i--)
                    _listOfMatchedBlock[i].Update(i);
            }
            Obstacles_Update(gameTime);
            Powers_Update(gameTime);

            if (!is_game_over)
                UpdateBoard();

            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType != GestureType.Tap || is_game_over || Powers_HandleTap(screenManager._camera.ScreenToWorld(gesture.Position)))
                    continue;
                for (int i = 0; i < rows && canDetectTouch; i++)
                {
                    for (int j = 0; j < cols && canDetectTouch; j++)
                    {
                        if (screenManager.checkPoints(Rectangle(leftGap + j * imageWidth, upperGap + i * imageHeight, imageWidth, imageHeight)))
                            TapCell(i, j);
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Once the move's hits are done: the obstacles' turn, then the pieces fall and new ones
        /// come in until nothing moves, then the level is won, out of moves, or waits for a tap.
        /// </summary>
        void UpdateBoard()
        {
            if (_listOfMatchedBlock.Count > 0 || _listOfBullets.Count > 0 || _all_blast != null)
                return;
            if (is_move_spent)
            {
                is_move_spent = false;
                Obstacles_AfterMove();
            }
            if (Fall() || Obstacles_AfterBoardSettled())
                return;

            if (_list_of_target.TrueForAll(t => t.Target_count == 0))
            {
                canDetectTouch = false;
                if (moves > 0)
                    FinalTry();
                else if (_listOfCollect.Count == 0)
                    Win();
            }
            else if (moves <= 0)
            {
                canDetectTouch = false;
                if (!is_out_of_moves)
                {
                    is_out_of_moves = true;
                    Powers_OutOfMoves();
                }
            }
            else
            {
                is_out_of_moves = false;
                canDetectTouch = true;
            }
        }

        /// <summary>
        /// Moves falling pieces on; when none is moving, drops each "Move_" piece into the blanks
        /// below it ("Fixed_" cells hold up what is above them, "None" is passed over) and fills
        /// the blanks open to the top with new pieces. True while anything moves.
        /// </summary>
        bool Fall()
        {
            bool moving = false;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_fall_offset[i, j] < 0)
                    {
                        _fall_offset[i, j] = Math.Min(0, _fall_offset[i, j] + fall_speed);
                        moving = true;
                    }
                }
            }
            if (moving)
                return true;

            for (int j = 0; j < cols; j++)
            {
                // Blank rows of the column, lowest first.
                List<int> blanks = new List<int>();
                for (int i = rows - 1; i >= 0; i--)
                {
                    if (_matrix[i, j] == "Blank")
                    {
                        blanks.Add(i);
                    }
                    else if (_matrix[i, j].StartsWith("Move_"))
                    {
                        if (blanks.Count > 0)
                        {
                            MovePiece(i, blanks[0], j);
                            blanks.RemoveAt(0);
                            blanks.Add(i);
                            moving = true;
                        }
                    }
                    else if (_matrix[i, j] != "None")
                    {
                        blanks.Clear();
                    }
                }
                for (int k = 0; k < blanks.Count; k++)
                {
                    _matrix[blanks[k], j] = NewPiece();
                    _fall_offset[blanks[k], j] = -blanks.Count * imageHeight;
                    moving = true;
                }
            }
            return moving;
        }

        /// <summary>A piece falls with its timer-bomb count and flags; a bubble stays on its cell.</summary>
        void MovePiece(int from, int to, int col)
        {
            _matrix[to, col] = _matrix[from, col];
            _matrix[from, col] = "Blank";
            _bombMovesMatrix[to, col] = _bombMovesMatrix[from, col];
            _bombMovesMatrix[from, col] = -1;
            _ufo_matrix[to, col] = _ufo_matrix[from, col];
            _ufo_matrix[from, col] = false;
            _is_toy_matrix[to, col] = _is_toy_matrix[from, col];
            _is_toy_matrix[from, col] = false;
            _fall_offset[to, col] = (from - to) * imageHeight;
        }

        /// <summary>
        /// A random piece of _random_indexes; one named in _max_element_in_board comes only while
        /// its count is above 0, and takes one from it.
        /// </summary>
        string NewPiece()
        {
            List<string> pieces = _random_indexes.FindAll(n => !_max_element_in_board.ContainsKey(n) || _max_element_in_board[n] > 0);
            string name = pieces[ran.Next(0, pieces.Count)];
            if (_max_element_in_board.ContainsKey(name))
                _max_element_in_board[name]--;
            return name;
        }

        #endregion

        #region Taps, groups and specials

        /// <summary>The colour digit of a piece that matches by colour (Move_Block…c), else null.</summary>
        static string ColorOf(string name)
        {
            return name.StartsWith("Move_Block") && char.IsDigit(name[name.Length - 1]) ? name[name.Length - 1] + "" : null;
        }

        static bool IsSpecial(string name)
        {
            return name == "Move_Bomb_Blast" || name == "Move_Vertical_Blast" || name == "Move_Horizontal_Blast" || name.StartsWith("Move_Color");
        }

        Vector2 Centre(int row, int col)
        {
            return new Vector2(leftGap + col * imageWidth + imageWidth / 2, upperGap + row * imageHeight + imageHeight / 2);
        }

        /// <summary>The cells joined to (row, col) through side neighbours whose names pass same.</summary>
        List<Point> Group(int row, int col, Func<string, bool> same)
        {
            List<Point> group = new List<Point> { new Point(row, col) };
            bool[,] seen = new bool[rows, cols];
            seen[row, col] = true;
            for (int k = 0; k < group.Count; k++)
            {
                foreach (Point side in _sides)
                {
                    int i = group[k].X + side.X, j = group[k].Y + side.Y;
                    if (i >= 0 && i < rows && j >= 0 && j < cols && !seen[i, j] && same(_matrix[i, j]))
                    {
                        seen[i, j] = true;
                        group.Add(new Point(i, j));
                    }
                }
            }
            return group;
        }

        /// <summary>
        /// A tapped cube clears its colour group of two or more and hits each obstacle beside the
        /// group once; a group of 5-6 leaves a rocket on the tapped cell, 7-8 a bomb, 9 or more a
        /// colour blast. A tapped special fires; specials side by side merge and fire together.
        /// </summary>
        void TapCell(int row, int col)
        {
            string name = _matrix[row, col];
            string color = ColorOf(name);
            if (IsSpecial(name))
            {
                Array.Clear(_is_adjacent_touch);
                List<Point> specials = Group(row, col, IsSpecial);
                if (specials.Count > 1)
                {
                    _all_blast = specials.ConvertAll(p => _matrix[p.X, p.Y]);
                    _all_blast_cell = new Point(row, col);
                    foreach (Point p in specials)
                        _listOfMatchedBlock.Add(new Block(p.X, p.Y));
                    _xml_animations.Add(new Xml_Animation(row, col, "citiexi_", true));
                    AudioManager.PlaySound("all_blast_start");
                }
                else
                {
                    new Block(row, col).DeleteBlockFromList(row, col);
                }
            }
            else if (color != null)
            {
                List<Point> group = Group(row, col, n => ColorOf(n) == color);
                if (group.Count < 2)
                {
                    AudioManager.PlaySound("wrong_piece");
                    return;
                }
                Array.Clear(_is_adjacent_touch);
                bool[,] near = new bool[rows, cols];
                foreach (Point p in group)
                {
                    near[p.X, p.Y] = true;
                    Obstacles_Matched(p.X, p.Y, _matrix[p.X, p.Y]);
                }
                foreach (Point p in group)
                {
                    foreach (Point side in _sides)
                    {
                        int i = p.X + side.X, j = p.Y + side.Y;
                        if (i >= 0 && i < rows && j >= 0 && j < cols && !near[i, j])
                        {
                            near[i, j] = true;
                            string other = _matrix[i, j];
                            if (other != "Blank" && other != "None" && ColorOf(other) == null && !IsSpecial(other))
                                _listOfMatchedBlock.Add(new Block(i, j));
                        }
                    }
                }
                for (int k = 1; k < group.Count; k++)
                    _listOfMatchedBlock.Add(new Block(group[k].X, group[k].Y));
                new Block(row, col).DeleteBlockFromList(row, col);
                if (group.Count >= 5)
                {
                    _matrix[row, col] = group.Count >= 9 ? "Move_Color" + color : group.Count >= 7 ? "Move_Bomb_Blast" : ran.Next(0, 2) == 0 ? "Move_Horizontal_Blast" : "Move_Vertical_Blast";
                    AudioManager.PlaySound("create_special");
                }
                AddPoints(row, col, group.Count, "Move_Block" + color);
                match.PlaySound();
            }
            else
            {
                return;
            }
            moves--;
            is_move_spent = true;
            canDetectTouch = false;
        }

        void AddPoints(int row, int col, int pieces, string name)
        {
            listOfMovingScore.Add(new ShowPoints(Centre(row, col), pieces * 10, name));
        }

        public void VerticalGemColumnBlast(int row, int col)
        {
            Rocket(row, col, true);
        }

        public void HorizontalGemRowBlast(int row, int col)
        {
            Rocket(row, col, false);
        }

        /// <summary>
        /// Queues every cell of the line and sends two rockets from the cell to both ends; they
        /// hit the queued cells as they pass (VerticalBullet), firing the specials they meet.
        /// </summary>
        void Rocket(int row, int col, bool vertical)
        {
            int count = 0;
            for (int k = 0; k < (vertical ? rows : cols); k++)
            {
                int i = vertical ? k : row, j = vertical ? col : k;
                if ((i != row || j != col) && _matrix[i, j] != "None")
                {
                    _listOfMatchedBlock.Add(new Block(i, j));
                    count++;
                }
            }
            Vector2 start = Centre(row, col);
            if (vertical)
            {
                _listOfBullets.Add(new VerticalBullet(start, new Vector2(start.X, upperGap - imageHeight), row, col, 25, 1, 0, true, true, rocket_index, false, false));
                _listOfBullets.Add(new VerticalBullet(start, new Vector2(start.X, upperGap + (rows + 1) * imageHeight), row, col, 25, 0, 1, true, true, rocket_index, false, false));
            }
            else
            {
                _listOfBullets.Add(new VerticalBullet(start, new Vector2(leftGap - imageWidth, start.Y), row, col, 25, 3, 0, true, true, rocket_index, false, false));
                _listOfBullets.Add(new VerticalBullet(start, new Vector2(leftGap + (cols + 1) * imageWidth, start.Y), row, col, 25, 2, 1, true, true, rocket_index, false, false));
            }
            AddPoints(row, col, count, "");
            AudioManager.PlaySound("rocket");
        }

        public void BombGemDeletion(int row, int col)
        {
            Blast(row, col, 2, "cross");
        }

        /// <summary>
        /// One hit on every cell within reach of (row, col); specials there are taken without
        /// firing (Block.Update).
        /// </summary>
        void Blast(int row, int col, int reach, string animation)
        {
            int count = 0;
            for (int i = Math.Max(0, row - reach); i <= Math.Min(rows - 1, row + reach); i++)
            {
                for (int j = Math.Max(0, col - reach); j <= Math.Min(cols - 1, col + reach); j++)
                {
                    if ((i != row || j != col) && _matrix[i, j] != "None")
                    {
                        _listOfMatchedBlock.Add(new Block(i, j));
                        count++;
                    }
                }
            }
            _xml_animations.Add(new Xml_Animation(row, col, animation, true));
            AddPoints(row, col, count, "");
            AudioManager.PlaySound("TNT1");
        }

        /// <summary>The colour blast at (row, col) and every piece of its colour go, one a frame.</summary>
        public void ColorBlastCode(int row, int col, string color)
        {
            _listOfMatchedBlock.Add(new Block(row, col));
            int count = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (ColorOf(_matrix[i, j]) == color)
                    {
                        _listOfMatchedBlock.Add(new Block(i, j, ++count));
                        _xml_animations.Add(new Xml_Animation(i, j, "lightning_0", true));
                    }
                }
            }
            AddPoints(row, col, count, "Move_Block" + color);
            AudioManager.PlaySound("crystal");
        }

        /// <summary>
        /// Specials tapped side by side, once their merge animation ends: two colour blasts hit
        /// the whole board; a colour blast turns its colour's pieces into the other special and
        /// fires them; two bombs make a big blast; a bomb and a rocket clear three rows and three
        /// columns; rockets clear the row and the column.
        /// </summary>
        public void All_Blast_Action()
        {
            int row = _all_blast_cell.X, col = _all_blast_cell.Y;
            string color = _all_blast.Find(n => n.StartsWith("Move_Color"));
            string other = _all_blast.Find(n => !n.StartsWith("Move_Color"));
            int bombs = _all_blast.FindAll(n => n == "Move_Bomb_Blast").Count;
            _all_blast = null;
            AudioManager.PlaySound("all_blast");
            if (color != null && other == null)
            {
                Blast(row, col, Math.Max(rows, cols), "big_bomb");
            }
            else if (color != null)
            {
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (ColorOf(_matrix[i, j]) == color[color.Length - 1] + "")
                        {
                            _matrix[i, j] = other;
                            new Block(i, j).DeleteBlockFromList(i, j);
                        }
                    }
                }
            }
            else if (bombs > 1)
            {
                Blast(row, col, 4, "big_bomb");
            }
            else
            {
                for (int d = (bombs > 0 ? -1 : 0); d <= (bombs > 0 ? 1 : 0); d++)
                {
                    if (row + d >= 0 && row + d < rows)
                        HorizontalGemRowBlast(row + d, col);
                    if (col + d >= 0 && col + d < cols)
                        VerticalGemColumnBlast(row, col + d);
                }
            }
        }

        #endregion

        #region Goals, score and the end of a level

        /// <summary>The first goal whose Index is index (the same rule as Block's own).</summary>
        public bool ResourcesToCollect(string index, out int pos)
        {
            pos = _list_of_target.FindIndex(t => t.Index == index);
            return pos != -1;
        }

        /// <summary>
        /// Flies a collected piece from start to its goal in 0.75 s after delay, shrinking to its
        /// final scale; type 3 (a piece shown elsewhere or not at all) keeps its scale.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenTexture2D tweenObject, Vector2 target, Vector2 start, float delay, int type = 0)
        {
            tweenObject.setPosition(start);
            Tween.to(tweenObject, (int)TweenAccesors.TweenTexture2D.Tweens.POS_XY, 0.75f).target(target.X, target.Y).ease(TweenEquations.easeInSine).Delay(delay).start(screenManager.tweenManager);
            if (type != 3)
                Tween.to(tweenObject, (int)TweenAccesors.TweenTexture2D.Tweens.SCALE_XY, 0.75f).target(tweenObject._final_scale, tweenObject._final_scale).ease(TweenEquations.easeInSine).Delay(delay).start(screenManager.tweenManager);
        }

        /// <summary>A star for each third of the score bar filled.</summary>
        public void InterSectWithBar(float bar_length)
        {
            int stars = Math.Min(3, (int)(bar_length * 3 / bar_total_width));
            if (stars > starCount)
            {
                starCount = stars;
                AudioManager.PlaySound("star_earn");
            }
        }

        /// <summary>
        /// Goals met with moves left: each move left becomes a rocket on a random cube and fires,
        /// scoring half as much again.
        /// </summary>
        void FinalTry()
        {
            canFinalTry = true;
            Array.Clear(_is_adjacent_touch);
            for (; moves > 0; moves--)
            {
                List<Point> cubes = new List<Point>();
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (ColorOf(_matrix[i, j]) != null)
                            cubes.Add(new Point(i, j));
                    }
                }
                if (cubes.Count == 0)
                    continue;
                Point p = cubes[ran.Next(0, cubes.Count)];
                _matrix[p.X, p.Y] = ran.Next(0, 2) == 0 ? "Move_Horizontal_Blast" : "Move_Vertical_Blast";
                new Block(p.X, p.Y).DeleteBlockFromList(p.X, p.Y);
            }
        }

        /// <summary>
        /// Stores the result as GameSummary, LevelPage and MainPage read it (at least one star; a
        /// first clear opens the next level; coin_given is the stars gained, added to the coins;
        /// the level's best stars are kept in memory however the summary is left, not only by
        /// Next's fly-in) and opens the summary over the board.
        /// </summary>
        void Win()
        {
            is_game_over = true;
            starCount = levelStar = Math.Max(1, starCount);
            GameSummary.coin_given = Math.Max(0, levelStar - MainPage.Instance.adventure_starList_[levelNumber - 1]);
            LevelPage.isMaxOpenLevel = levelNumber == MainPage.LevelNumber;
            if (LevelPage.isMaxOpenLevel)
                MainPage.LevelNumber++;
            MainPage.TotalCoins += GameSummary.coin_given;
            MainPage.storeCoinForLevel();
            MainPage.Instance.adventure_starList_[levelNumber - 1] = Math.Max(levelStar, MainPage.Instance.adventure_starList_[levelNumber - 1]);
            MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
            GameSummary.isLevelComplete = true;
            isGameSummaryPage = true;
            AudioManager.PlaySound("win");
            screenManager.setCurrentScreen(GameSummary.Instance, true);
        }

        /// <summary>Opens the failed summary over the board (from a pop-up over it, too).</summary>
        public void FailedGame()
        {
            is_game_over = true;
            canDetectTouch = false;
            if (ScreenManager.updateableGameScreen != this)
                screenManager.swapScreen();
            GameSummary.isLevelComplete = false;
            isGameSummaryPage = true;
            AudioManager.PlaySound("failed");
            screenManager.setCurrentScreen(GameSummary.Instance, true);
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), ColorUpdate(40, 70, 140));
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    string name = _matrix[i, j];
                    if (name == "None")
                        continue;
                    spriteBatch.Draw(screenManager.blank, Rectangle(leftGap + j * imageWidth + 1, upperGap + i * imageHeight + 1, imageWidth - 2, imageHeight - 2), Color.White * 0.2f);
                    // A colour blast is drawn as its collected image; pieces of more than one
                    // cell have no entry and are drawn by their own objects.
                    ImageMappingData data;
                    if (_image_mapping_data.TryGetValue(name.StartsWith("Move_Color") ? "Move_Color_Blast_" + name[name.Length - 1] : name, out data))
                    {
                        SpriteReader.SpriteFrame frame = _sprites[data.image_name];
                        spriteBatch.Draw(game_elements, Centre(i, j) + new Vector2(0, _fall_offset[i, j]), frame._source, Color.White, frame.angle, frame.center, data.scale, SpriteEffects.None, 0f);
                    }
                }
            }
            Obstacles_Draw(spriteBatch);
            for (int i = 0; i < _xml_animations.Count; i++)
                _xml_animations[i].Draw(spriteBatch);
            for (int i = 0; i < _xml_animations_to_complete.Count; i++)
                _xml_animations_to_complete[i].Draw(spriteBatch);
            for (int i = 0; i < _supernova_particle_effects.Count; i++)
                _supernova_particle_effects[i].Draw(spriteBatch, particle_sheet);
            for (int i = 0; i < _listOfBullets.Count; i++)
                _listOfBullets[i].Draw(spriteBatch);
            for (int i = 0; i < listOfProjectileStone.Count; i++)
                listOfProjectileStone[i].Draw(spriteBatch);

            // The goals panel, the moves left and the score bar with its stars.
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, 160), ColorUpdate(20, 40, 90));
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                _list_of_target[i].Draw(spriteBatch);
                string count = _list_of_target[i].Level_display_count + "";
                if (_list_of_target[i].Level_display_count > 0)
                    DrawNumber(count, "level_", _list_of_target[i].position + new Vector2(13 - (count.Length - 1) * 8, 13), 0.375f, 17f);
            }
            spriteBatch.DrawString(gameFont, "Moves", new Vector2(195, 30), Color.White, 0f, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0f);
            DrawNumber(moves + "", "level_", new Vector2(225 - (moves + "").Length * 10, 95), 0.6f, 25f);
            spriteBatch.DrawString(gameFont, levelScore + "", new Vector2(310, 55), Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
            spriteBatch.Draw(screenManager.blank, Rectangle(310, 90, (int)bar_total_width, 16), Color.Black * 0.5f);
            spriteBatch.Draw(screenManager.blank, Rectangle(310, 90, (int)bar_length, 16), ColorUpdate(255, 200, 0));
            for (int k = 1; k <= 3; k++)
            {
                spriteBatch.Draw(LevelPage.star[0], new Vector2(310 + k * bar_total_width / 3, 98), null, starCount >= k ? Color.White : Color.Gray * 0.6f, 0f, new Vector2(LevelPage.star[0].Width / 2, LevelPage.star[0].Height / 2), 0.25f, SpriteEffects.None, 0f);
            }

            panda_game.Draw(spriteBatch, 440, 155);
            for (int i = 0; i < _listOfSpineAnimations.Count; i++)
                _listOfSpineAnimations[i].Draw(spriteBatch, screenManager);
            for (int i = 0; i < _listOfCollect.Count; i++)
                _listOfCollect[i].Draw(spriteBatch);
            for (int i = 0; i < _list_of_tick.Count; i++)
                _list_of_tick[i].Draw(spriteBatch);
            for (int i = 0; i < listOfMovingScore.Count; i++)
                listOfMovingScore[i].Draw(spriteBatch);
            Powers_Draw(spriteBatch);
            base.Draw(gameTime);
        }

        #endregion
    }
}
