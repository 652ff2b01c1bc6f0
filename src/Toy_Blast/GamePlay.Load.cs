using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// How a piece or target name is drawn: its sprite key, the texture holding that sprite (13 is
    /// game_elements) and the scale a collected copy starts its flight at.
    /// </summary>
    public class ImageMappingData
    {
        public string image_name;
        public int texture_index;
        public float scale;

        public ImageMappingData(string image_name, int texture_index, float scale)
        {
            this.image_name = image_name;
            this.texture_index = texture_index;
            this.scale = scale;
        }
    }

    partial class GamePlay
    {
        /// <summary>
        /// Runs on the splash screen's loading thread after the sprite sheets are read: loads the
        /// board textures, the Spine skeletons and the board's sound effects and fills the name
        /// tables, raising SplashScreen.progressvalue as it goes. The value reaches 100 only when
        /// everything is in place, because at 100 the splash opens the level map.
        /// </summary>
        public void LoadAssetOnThread()
        {
            game_elements = LoadAsset<Texture2D>("game_elements");
            game_assets = LoadAsset<Texture2D>("game_assets");
            dialog = LoadAsset<Texture2D>("dialog");
            game_22 = LoadAsset<Texture2D>("game_22");
            num_show = LoadAsset<Texture2D>("num_show");
            SplashScreen.progressvalue = 30;

            // The sheet index of an Xml_Animation preset picks one of these.
            _animation_assets = new Texture2D[8];
            for (int i = 0; i < _animation_assets.Length; i++)
            {
                _animation_assets[i] = LoadAsset<Texture2D>("animation_" + i);
            }
            SplashScreen.progressvalue = 60;

            // Rotor leaves and bowling boards add these to their sprite names; the timer-bomb
            // colours name both the digit sprites of a bomb's moves and the skeleton played when a
            // block of that colour (Move_Block1..6) is cleared.
            _blocks_color = new string[] { "Blue", "Green", "Yellow", "Red", "Orange", "Purple" };
            _timer_bomb_moves_color = new string[] { "blue", "green", "yellow", "red", "orange", "purple" };

            // No skeleton files are shipped: each skeleton the game builds is made by name with the
            // animations it plays by name or by index.
            _skeletonData["lihe"] = new Spine.SkeletonData("lihe", "idle");
            _skeletonData["lihe2"] = new Spine.SkeletonData("lihe2", "idle");
            _skeletonData["logo"] = new Spine.SkeletonData("logo", "idle");
            _skeletonData["danxiao_remove_1"] = new Spine.SkeletonData("danxiao_remove_1", "danxiao_remove_1");
            foreach (string color in _timer_bomb_moves_color)
            {
                _skeletonData[color] = new Spine.SkeletonData(color, color);
            }
            _skeletonData["panda"] = new Spine.SkeletonData("panda", "walk", "happy");
            panda_game = new GamePets("panda");
            // The summary's backdrop, which PowerAddScreen draws too.
            GameSummary.Instance.gameSummaryImage = LoadAsset<Texture2D>("gameSummary");
            SplashScreen.progressvalue = 80;

            // AudioManager registers each of these as name1..name3 (colored_brick only as 1).
            ice = new AudioEffect("ice", 3);
            web = new AudioEffect("web", 3);
            brick = new AudioEffect("bricks", 3);
            colored_brick = new AudioEffect("colored_brick", 3);

            LoadImageMapping();
            SplashScreen.progressvalue = 100;
        }

        /// <summary>
        /// Every piece and target name is drawn from game_elements under its own name, except the
        /// beach ball and the shell.
        /// </summary>
        private void LoadImageMapping()
        {
            string[] names = { "Move_Toy_One", "Move_Toy_Two", "Move_Toy_Three", "Move_Toy_Four", "Move_Toy_Five", "Move_Bomb_Blast",
                               "Move_Pig_Bank", "H_V_Blast", "Collect_Color_Blast", "Bubble", "Cage", "Fixed_Brick", "Fixed_Metal", "Colored_Brick",
                               "Fixed_Ice", "Toast", "Four_Colored_Rotor", "Five_Colored_Rotor", "Six_Colored_Rotor", "Hat", "Jar", "Bowling_Pin",
                               "Colored_Bowling_Pin", "Move_Cat", "ButterFly", "Fixed_Coin_Four", "Fixed_Gum", "Ring", "Move_Ginger", "Move_Ufo_Two",
                               "Move_Crab", "Box_Teddy", "Move_Duck", "Chicken", "Pearl", "Tube", "Move_Shell", "Move_Horizontal_Blast",
                               "Move_Vertical_Blast", "Move_Cat_Close", "Move_Cat_Open", "Move_Chocolate_Egg", "Move_Easter_Egg", "Move_Duck_No",
                               "Move_Duck_Yes", "Move_Gum", "Move_Thief_Pig", "Move_Pumpkin_One", "Move_Pumpkin_Two", "Move_Pumpkin_Three",
                               "Move_Soap", "Move_Teddy", "Move_Teddy_Box", "Move_Ufo_One", "Fixed_Beach", "Fixed_Bomb_Blast",
                               "Fixed_Brick_Layer_One", "Fixed_Brick_Layer_Two", "Fixed_Brick_Layer_Three", "Fixed_Brick_Layer_Four",
                               "Fixed_Cage_Ice", "Fixed_Crab", "Fixed_Easter_Egg", "Fixed_Horizontal_Blast", "Fixed_Igloo", "Fixed_Pig_Bank",
                               "Fixed_Pumpkin_One", "Fixed_Thief_Pig", "Fixed_Vertical_Blast" };
            foreach (string name in names)
            {
                _image_mapping_data[name] = new ImageMappingData(name, 13, 0.5f);
            }
            // One of each per block colour 1..6.
            string[] families = { "Move_Block", "Move_Block_Crystal", "Move_Block_Bmb", "Move_Hat", "Move_Jar", "Move_Fly", "Move_Fly_Lock",
                                  "Move_Shell", "Fixed_Brick_Block", "Bowling_Pin", "Move_Color_Blast_" };
            foreach (string family in families)
            {
                for (int i = 1; i <= 6; i++)
                {
                    _image_mapping_data[family + i] = new ImageMappingData(family + i, 13, 0.5f);
                }
            }
            // A caged piece is drawn as its cage.
            foreach (string family in new string[] { "Fixed_Cage", "Fixed_Jar", "Fixed_Color" })
            {
                for (int i = 1; i <= 6; i++)
                {
                    _image_mapping_data[family + i] = new ImageMappingData("Cage", 13, 0.5f);
                }
            }
            _image_mapping_data["Fixed_Toy_Three"] = new ImageMappingData("Cage", 13, 0.5f);
            _image_mapping_data["Move_Beach"] = new ImageMappingData("Beach_Ball", 13, 0.5f);
            _image_mapping_data["Shell"] = new ImageMappingData("Shell_Colored", 13, 0.5f);
        }
    }
}
