/*
 * Builds short particle bursts for a tile-matching board, where each constructor picks a preset
 * from a name or number and fixes the point the burst comes from. A board cell's row and column
 * are turned into that cell's centre in screen space; otherwise the caller gives a position. After
 * construction the owner calls one of the Update methods each frame, then Draw. The Update methods
 * emit once and report or remove the effect when no particles remain, while ContinuousUpdate emits
 * again on every call. Some presets create no particles and instead queue a spine or XML
 * animation, or a second effect, on the shared GamePlay instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Supernova.Particles2D;
using Supernova.Particles2D.Modifiers;
using Supernova.Particles2D.Modifiers.Alpha;
using Supernova.Particles2D.Modifiers.Color;
using Supernova.Particles2D.Modifiers.Containers;
using Supernova.Particles2D.Modifiers.Movement.Gravity;
using Supernova.Particles2D.Patterns;
using System;

namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// Each instance holds at most one particle effect; the choice of preset is made once, in the
    /// constructor, and never changes.
    /// </summary>
    class SuperNova_Particle_Effect:StaticThing
    {

        /// <summary>
        /// Left null when the constructor's switch matches no case or the matched case only queues
        /// another animation; every method below checks for null before using it.
        /// </summary>
        ParticleEffect2D _particleEffect;
        /// <summary>
        /// Emission point in screen coordinates, fixed at construction and used by Update and the
        /// one-argument ContinuousUpdate.
        /// </summary>
        Vector2 _emit_position;
        /// <summary>
        /// Starts false so that the first Update call emits exactly one burst and later calls only
        /// advance the particles already alive.
        /// </summary>
        bool is_emitted;
        /// <summary>
        /// Passed to Emit as its third argument; only the named-effect constructor sets it, to true
        /// for "collect" and "tick", so every other instance passes false.
        /// </summary>
        bool is_random_color;

        /// <summary>
        /// Chooses a preset from a board cell's content string; auto_trigger is accepted but not
        /// read by this constructor.
        /// </summary>
        public SuperNova_Particle_Effect(string matrix_value, int row, int col, bool auto_trigger = false)
        {

            // Reassigned by several cases; some cases name their textures directly and never read
            // it.
            var texture = "";

            // Cell centre: the side gap plus col whole cells plus half a cell, and the same for
            // rows. With leftGap 20, imageWidth 60 and col 2, x is 20 + 120 + 30 = 170.
            _emit_position = new Vector2(GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2, GamePlay.upperGap + (row * GamePlay.imageHeight) + GamePlay.imageHeight / 2);

            // Matching is exact and case-sensitive; a string matching no case leaves
            // _particleEffect null and the instance draws nothing.
            switch (matrix_value)
            {

                case "Move_Block1":
                case "Move_Block2":
                case "Move_Block3":
                case "Move_Block4":
                case "Move_Block5":
                case "Move_Block6":
                case "Move_Block_Crystal1":
                case "Move_Block_Crystal2":
                case "Move_Block_Crystal3":
                case "Move_Block_Crystal4":
                case "Move_Block_Crystal5":
                case "Move_Block_Crystal6":

                    
                    // No particles here: the last character of the name, minus one, indexes
                    // _timer_bomb_moves_color, so "Move_Block3" and "Move_Block_Crystal3" both
                    // give index 2. The same entry is passed as both SpineAnimation arguments, and
                    // the animation is added to the shared list, not kept by this instance.
                    GamePlay.Instance._listOfSpineAnimations.Add(new SpineAnimation(_emit_position, GamePlay.Instance._timer_bomb_moves_color[Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1], GamePlay.Instance._timer_bomb_moves_color[Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1]));

                    break;

                // Rising burst: the negative y pull moves particles up the screen, unlike the
                // other presets, whose positive pull moves them down.
                case "Bubble":

                    texture = "particle_6";

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 2000)
                    .SetMaxParticleSpeed(2)
                    .SetScaleRange(new Point(10, 25))
                    .SetEmitAmount(30)
                    .SetEmissionPattern(new CircleEmissionPattern(10))
                    .AddTexture(texture)
                    .AddModifier(new AlphaAgeTransform())
                    .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, -5.8f) })
                    .Create();

                    break;

                case "Fixed_Brick_Block1":
                case "Fixed_Brick_Block2":
                case "Fixed_Brick_Block3":
                case "Fixed_Brick_Block4":
                case "Fixed_Brick_Block5":
                case "Fixed_Brick_Block6":

                  

                    // The trailing digit picks one texture from a run of six: "Fixed_Brick_Block1"
                    // gives 18 + 0 = particle_18 and "Fixed_Brick_Block6" gives 18 + 5 =
                    // particle_23.
                    texture = "particle_" + (18 + (Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1));

                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
                    .SetMaxParticleSpeed(5)
                    .SetScaleRange(new Point(35, 40))
                    .SetEmitAmount(10)
                    .SetEmissionPattern(new CircleEmissionPattern(5))
                    .AddTexture(texture)
                    .AddModifier(new AlphaAgeTransform())
                    .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                    .Create();

                    break;
                case "Fixed_Brick":

                    // Five listed textures and five particles emitted, so the count given to
                    // Initialize and SetEmitAmount matches the texture list length.
                    _particleEffect = ParticleEffect2DFactory.Initialize(5, 1000)
                   .SetMaxParticleSpeed(10)
                   .SetScaleRange(new Point(80, 85))
                   .SetEmitAmount(5)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture("particle_43").AddTexture("particle_44").AddTexture("particle_45").AddTexture("particle_46").AddTexture("particle_47")
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

                case "Move_Easter_Egg":

                    // The texture list holds eight names, some repeated, to go with the eight
                    // particles emitted.
                    _particleEffect = ParticleEffect2DFactory.Initialize(8, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(80, 85))
                   .SetEmitAmount(8)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture("particle_48").AddTexture("particle_49").AddTexture("particle_50").AddTexture("particle_51")
                    .AddTexture("particle_50")
                   .AddTexture("particle_48")
                   .AddTexture("particle_50")
                   .AddTexture("particle_51")
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

                // Four cell types share one preset that mixes two textures.
                case "Move_Chocolate_Egg":
                case "Fixed_Gum":
                case "Move_Ufo_Two":
                case "Chocolate":

                    texture = "particle_6";

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(20, 22))
                   .SetEmitAmount(30)
                   .SetEmissionPattern(new CircleEmissionPattern(5))
                   .AddTexture("particle_7").AddTexture("particle_8")

                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

                // Besides its own burst, this case queues a second effect through the numeric
                // constructor with preset 1; its five texture numbers yield five particles, one
                // per name.
                case "Move_Pig_Bank":

                    texture = "particle_10";

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(20, 22))
                   .SetEmitAmount(30)
                   .SetEmissionPattern(new CircleEmissionPattern(5))
                   .AddTexture(texture)

                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    // The extra effect goes into GamePlay's shared list, so its lifetime is driven
                    // by whoever updates that list, not by this instance.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, row, col, 118, 116, 117, 118, 117));

                    break;
                // Same two steps as the piggy bank case: an own burst plus a queued preset-1
                // effect with the same texture numbers.
                case "Move_Thief_Pig":

                    texture = "particle_10";

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(20, 22))
                   .SetEmitAmount(30)
                   .SetEmissionPattern(new CircleEmissionPattern(5))
                   .AddTexture(texture)

                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, row, col, 118, 116, 117, 118, 117));

                    break;

                case "Fixed_Metal":

                    // The sound plays at construction, before any particle is emitted, because
                    // emission waits for the first Update call.
                    GamePlay.Instance.brick.PlaySound();

                    // Six texture names, some repeated, for six emitted particles.
                    _particleEffect = ParticleEffect2DFactory.Initialize(6, 1000)
                    .SetMaxParticleSpeed(10)
                    .SetScaleRange(new Point(80, 85))
                    .SetEmitAmount(6)
                    .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                    .AddTexture("particle_121").AddTexture("particle_120").AddTexture("particle_119").AddTexture("particle_121")
                     .AddTexture("particle_119")
                    .AddTexture("particle_121")
                    .IsRandomTexture(false)
                    .AddModifier(new AlphaAgeTransform())
                    .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                    .Create();

                    break;

                // Weaker pull (5 instead of 10) than most presets, so these particles fall more
                // slowly.
                case "Fixed_Ice":

                    _particleEffect = ParticleEffect2DFactory.Initialize(5, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(40, 45))
                   .SetEmitAmount(5)
                   .SetEmissionPattern(new CircleEmissionPattern(5))

                   .AddTexture("particle_11").AddTexture("particle_12").AddTexture("particle_13").AddTexture("particle_14").AddTexture("particle_15")

                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 5f) })
                   .Create();

                    break;

                case "Move_Hat1":
                case "Move_Hat2":
                case "Move_Hat3":
                case "Move_Hat4":
                case "Move_Hat5":
                case "Move_Hat6":

                    // Colour index 0 to 5 from the trailing digit; it selects a pair of adjacent
                    // textures.
                    int matrix_num = Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1;

                    _particleEffect = ParticleEffect2DFactory.Initialize(12, 1000)
                   .SetMaxParticleSpeed(7)
                   .SetScaleRange(new Point(60, 62))
                   .SetEmitAmount(12)
                   .SetEmissionPattern(new CircleEmissionPattern(8))
                   .AddTexture("particle_" + (25 + 2 * matrix_num)).AddTexture("particle_" + (26 + 2 * matrix_num))
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

            }

           

        }

        /// <summary>
        /// Builds a preset from raw texture numbers at a board cell; the number of textures given
        /// sets both the size passed to Initialize and how many particles are emitted, so each
        /// texture yields one particle.
        /// </summary>
        public SuperNova_Particle_Effect(int effect_number, int row,int col, params int[] _textures)
        {

            // Same cell-centre formula as the string constructor, so both land on the middle of
            // the cell.
            _emit_position = new Vector2(GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2, GamePlay.upperGap + (row * GamePlay.imageHeight) + GamePlay.imageHeight / 2);

            int no_of_textures = _textures.Length;

            // Texture numbers become asset names in the same order, e.g. 118 becomes
            // "particle_118"; the order matters because IsRandomTexture(false) is set on every
            // preset below.
            string[] _textures_string = new string[no_of_textures];

            for(int t=0; t < no_of_textures; t++)
            {

                _textures_string[t] = "particle_" + _textures[t];

            }

            // Presets differ only in speed and size: 0 is speed 10 and scale 80 to 85, 1 is speed
            // 5 at the same scale, 2 is speed 10 and scale 120 to 125, and 3 is speed 10 and scale
            // 60 to 65. Any other number leaves _particleEffect null.
            switch (effect_number)
            {
                case 0:
                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                 .SetMaxParticleSpeed(10)
                 .SetScaleRange(new Point(80, 85))
                 .SetEmitAmount(no_of_textures)
                 .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                 .AddTexture(_textures_string)
                 .IsRandomTexture(false)
                 .AddModifier(new AlphaAgeTransform())
                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                 .Create();
                    break;
                case 1:
                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(80, 85))
                   .SetEmitAmount(no_of_textures)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture(_textures_string)
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();
                    break;

                case 2:

                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                   .SetMaxParticleSpeed(10)
                   .SetScaleRange(new Point(120, 125))
                   .SetEmitAmount(no_of_textures)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture(_textures_string)
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

                case 3:

                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                   .SetMaxParticleSpeed(10)
                   .SetScaleRange(new Point(60, 65))
                   .SetEmitAmount(no_of_textures)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture(_textures_string)
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

                
            }

           

        }

        /// <summary>
        /// Same numeric presets as the cell-based constructor, but at a given screen position, for
        /// effects not tied to a grid cell.
        /// </summary>
        public SuperNova_Particle_Effect(int effect_number, Vector2 position,  params int[] _textures)
        {
            _emit_position = position;

            // An empty texture list gives zero-length arrays and an emit amount of zero.
            int no_of_textures = _textures.Length;

            string[] _textures_string = new string[no_of_textures];

            for (int t = 0; t < no_of_textures; t++)
            {

                _textures_string[t] = "particle_" + _textures[t];

            }

            // Only presets 0, 1 and 2 exist here; 3, which the cell-based constructor accepts,
            // leaves _particleEffect null in this one.
            switch (effect_number)
            {
                case 0:
                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                 .SetMaxParticleSpeed(10)
                 .SetScaleRange(new Point(80, 85))
                 .SetEmitAmount(no_of_textures)
                 .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                 .AddTexture(_textures_string)
                 .IsRandomTexture(false)
                 .AddModifier(new AlphaAgeTransform())
                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                 .Create();
                    break;

                case 2:

                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                   .SetMaxParticleSpeed(10)
                   .SetScaleRange(new Point(120, 125))
                   .SetEmitAmount(no_of_textures)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture(_textures_string)
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();

                    break;

                case 1:
                    _particleEffect = ParticleEffect2DFactory.Initialize(no_of_textures, 1000)
                   .SetMaxParticleSpeed(5)
                   .SetScaleRange(new Point(80, 85))
                   .SetEmitAmount(no_of_textures)
                   .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                   .AddTexture(_textures_string)
                   .IsRandomTexture(false)
                   .AddModifier(new AlphaAgeTransform())
                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                   .Create();
                    break;
            }
        }

       /// <summary>
       /// Presets for effects outside the grid, chosen by a case-sensitive name at a screen
       /// position; unknown names leave _particleEffect null.
       /// </summary>
       public SuperNova_Particle_Effect(string effect_name,Vector2 _position)
        {

            var texture = "";

            _emit_position = _position;

            // Reset explicitly so that only the cases that set it to true change what Emit
            // receives.
            is_random_color = false;

            switch (effect_name)
            {
                case "Star":

                    texture = "particle_162";

                    // Adds a GravityPoint at the emit position on top of the downward pull, so
                    // particles are also drawn back toward their origin.
                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
                        .SetMaxParticleSpeed(5)
                        .SetScaleRange(new Point(12, 20))
                        .SetEmitAmount(40)
                        .SetEmissionPattern(new CircleEmissionPattern(20))
                        .AddTexture(texture)
                         .AddModifier(new AlphaAgeTransform())
                         .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 9.8f) })
                         .AddModifier(new GravityPoint
                         {
                             Strength = 9.8f,
                             Radius = 5f,
                             Position = _position
                         })
                         .Create();

                    break;

                // The texture variable is assigned here but this case lists its textures by name,
                // so that value goes unused.
                case "collect":

                    texture = "particle_9";

                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
                                .SetMaxParticleSpeed(2.5f)
                                .SetScaleRange(new Point(30, 40))
                                .SetEmitAmount(40)
                                .SetEmissionPattern(new CircleEmissionPattern(20))
                                .AddTexture("particle_151").AddTexture("particle_150").AddTexture("particle_149").AddTexture("particle_148").AddTexture("particle_149")
                                .IsRandomTexture(true)
                                 .AddModifier(new AlphaAgeTransform())
                                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 2f) })
                                 .AddModifier(new GravityPoint
                                 {
                                     Strength = 9.8f,
                                     Radius = 5f,
                                     Position = _position
                                 })
                                 .Create();

                    // Set after Create, which is fine because the flag is only read later, when
                    // Update calls Emit.
                    is_random_color = true;

                    break;

                // Same textures and random colour as "collect", but with stronger downward pull,
                // faster particles and no GravityPoint.
                case "tick":

                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
                                  .SetMaxParticleSpeed(5)
                                  .SetScaleRange(new Point(30, 40))
                                  .SetEmitAmount(40)
                                  .SetEmissionPattern(new CircleEmissionPattern(20))
                                  .AddTexture("particle_151").AddTexture("particle_150").AddTexture("particle_149").AddTexture("particle_148").AddTexture("particle_149")
                                  .IsRandomTexture(true)
                                   .AddModifier(new AlphaAgeTransform())
                                   .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                                   .Create();

                    is_random_color = true;

                    break;

                case "game_star":

                    // Sizes 30 for Initialize but 50 for SetEmitAmount; the other presets here use
                    // one number for both.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                                 .SetMaxParticleSpeed(5)
                                 .SetScaleRange(new Point(10, 15))
                                 .SetEmitAmount(50)
                                 .SetEmissionPattern(new CircleEmissionPattern(5))
                                 .AddTexture("particle_162")
                                  .AddModifier(new AlphaAgeTransform())
                                  .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                                  .Create();

                    break;

                case "rectangle":

                    // A wide, flat rectangle pattern with zero pull, so particles spread along a
                    // band and do not fall.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                                .SetMaxParticleSpeed(5)
                                .SetScaleRange(new Point(10, 15))
                                .SetEmitAmount(150)
                                .SetEmissionPattern(new RectangleEmissionPattern(200,40))
                                .AddTexture("particle_162")
                                 .AddModifier(new AlphaAgeTransform())
                                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f,0.0f) })
                                 .Create();

                    break;

                case "ice":

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                                .SetMaxParticleSpeed(5)
                                .SetScaleRange(new Point(40, 50))
                                .SetEmitAmount(30)
                                .SetEmissionPattern(new CircleEmissionPattern(5))
                                .AddTexture("particle_152")
                                .AddTexture("particle_153")
                                 .AddModifier(new AlphaAgeTransform())
                                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                                 .Create();

                    break;

                case "stone":

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                                .SetMaxParticleSpeed(5)
                                .SetScaleRange(new Point(20, 30))
                                .SetEmitAmount(30)
                                .SetEmissionPattern(new RectangleEmissionPattern(10,10))
                                .AddTexture("particle_154")
                                .AddTexture("particle_155")
                                .AddTexture("particle_156")
                                .AddTexture("particle_157")
                                 .AddModifier(new AlphaAgeTransform())
                                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                                 .Create();

                    break;

                case "gum":

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                                .SetMaxParticleSpeed(5)
                                .SetScaleRange(new Point(20, 30))
                                .SetEmitAmount(30)
                                .SetEmissionPattern(new RectangleEmissionPattern(10, 10))
                                .AddTexture("particle_158")                               
                                 .AddModifier(new AlphaAgeTransform())
                                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                                 .Create();

                    break;

                case "duck":

                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                                .SetMaxParticleSpeed(5)
                                .SetScaleRange(new Point(20, 30))
                                .SetEmitAmount(30)
                                .SetEmissionPattern(new RectangleEmissionPattern(10, 10))
                                .AddTexture("particle_161")
                                 .AddModifier(new AlphaAgeTransform())
                                 .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                                 .Create();

                    break;

                case "Chicken":

                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
                              .SetMaxParticleSpeed(5)
                              .SetScaleRange(new Point(75, 80))
                              .SetEmitAmount(10)
                              .SetEmissionPattern(new CircleEmissionPattern(10))

                              .AddTexture("particle_37")
                              .AddTexture("particle_38")
                              .AddTexture("particle_39")
                              .AddTexture("particle_40")

                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                               .Create();

                    break;

                    case "bomb_rope":

                    // Unlike the rest, its second Initialize argument is 100, not 1000, and it
                    // emits 10 of 100.
                    _particleEffect = ParticleEffect2DFactory.Initialize(100, 100)
                              .SetMaxParticleSpeed(5)
                              .SetScaleRange(new Point(15, 20))
                              .SetEmitAmount(10)
                              .SetEmissionPattern(new CircleEmissionPattern(5))

                              .AddTexture("particle_17")
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0.0f, 10f) })
                               .Create();

                    break;

                // Like the block cases in the first constructor, this creates no particles and
                // only queues an XML animation at the emit position.
                case "Move_Beach":

                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_emit_position, "acorn_explosion_", true));

                    break;
            }
        }

        /// <summary>
        /// Returns true once the burst has been emitted and every particle is gone, so the caller
        /// can drop the instance. It returns false when _particleEffect is null, so an instance
        /// with no effect never reports itself finished through this overload.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            if (_particleEffect != null)
            {

                if (!is_emitted)
                {
                    // Set before emitting, so the burst happens only once however many times
                    // Update runs.
                    is_emitted = true;
                    // Total game time in milliseconds is handed to Emit and Update together,
                    // giving both calls the same clock; elapsed seconds is only the per-frame step
                    // given to Update.
                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, is_random_color);
                }

                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);


                // Checked after this frame's Update, so on the first frame the count includes the
                // particles just emitted and cannot be zero unless the preset emits none.
                if (_particleEffect.ActiveParticleCount == 0)
                {

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Self-removing variant: remove must be this instance's current index in GamePlay's shared
        /// effect list, because RemoveAt uses it directly.
        /// </summary>
        public void Update(GameTime gameTime, int remove)
        {
            if (_particleEffect != null)
            {

                if (!is_emitted)
                {
                    is_emitted = true;

                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position,is_random_color);
                }

                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);


                if (_particleEffect.ActiveParticleCount == 0)
                {
                    // RemoveAt shifts every later item down by one, so a caller looping forward
                    // would skip the next effect unless it adjusts its index.
                    GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);


                }
            }
            else
            {

                // An instance with no particle effect is removed on its first update, which clears
                // the placeholders left by presets that only queue animations.
                GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);

            }
        }

        /// <summary>
        /// Emits a new burst on every call, so particles keep flowing for as long as the caller
        /// keeps calling. The position parameter hides the field of the same name, so the stored
        /// _emit_position is neither used nor changed.
        /// </summary>
        public void ContinuousUpdate(GameTime gameTime, Vector2 _emit_position)
        {
            if (_particleEffect != null && gameTime != null)
            {

                
                    // Random colour is always false here, whatever the constructor stored in
                    // is_random_color.
                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position,false);
                

                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

            }

        }

        /// <summary>
        /// Like the overload above but emits from the position fixed at construction; is_emitted is
        /// ignored, so it can be mixed with Update without stopping emission.
        /// </summary>
        public void ContinuousUpdate(GameTime gameTime)
        {
            if (_particleEffect != null && gameTime != null)
            {

                _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, false);


                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

            }

        }
        /// <summary>
        /// Draws whatever particles are alive using the given sprite sheet; does nothing when no
        /// effect was created.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Texture2D sprite_sheet)
        {
            if (_particleEffect != null)
            {
                _particleEffect.Draw(spriteBatch, sprite_sheet);
            }
        }

        /// <summary>
        /// Forwards an extra position to the effect's own Draw, letting the caller choose where the
        /// particles appear when drawn.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position, Texture2D sprite_sheet)
        {

            if (_particleEffect != null)
            {
                _particleEffect.Draw(spriteBatch, position, sprite_sheet);
            }
            
        }
    }
}
