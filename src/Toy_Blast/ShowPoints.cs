/*
 * ShowPoints is a floating score label. The constructor scales the score by 1.5 when
 * GamePlay.canFinalTry is set, picks a digit colour from the block's matrix value, credits the
 * score to the level total and the progress bar at once, and starts a tween timeline. Update
 * removes the label from GamePlay.Instance.listOfMovingScore once the timeline reports finished.
 * Draw shows the score one digit sprite at a time, 15 px apart.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using TweenEngine;
using TweenAccesors;
using Toy_Blast.Code_Files;
using Shared;

namespace Toy_Blast
{
    class ShowPoints : StaticThing
    {
        Vector2 position;
        int score;
        string myScore;
        static int storer;
        TweenAccesors.TweenTexture2D _number_show;
        string image_name;
        OnComlpete _complete_callback;
        public ShowPoints(Vector2 position, int _score, string matrix_value)
        {
            this.position = position;
            if (GamePlay.canFinalTry)
            {
                // The cast truncates: a score of 15 becomes 22, not 22.5.
                score = (int)(_score * 1.5f);
            }
            else
            {
                this.score =_score;
            }
             myScore = score.ToString();
            // Matrix values other than the six move blocks fall back to purple digits.
            switch (matrix_value)
            {
                case "Move_Block6":
                    image_name = "purple";
                    break;
                case "Move_Block1":
                    image_name = "blue";
                    break;
                case "Move_Block2":
                    image_name = "green";
                    break;
                case "Move_Block3":
                    image_name = "yellow";
                    break;
                case "Move_Block4":
                    image_name = "red";
                    break;
                case "Move_Block5":
                    image_name =  "orange";
                    break;
                default:
                    image_name = "purple";
                    break;
            }
            // The score counts as soon as the label is built, not when its animation ends.
            AddScore();
            _complete_callback = new OnComlpete();
            _number_show = new TweenAccesors.TweenTexture2D(GamePlay.Instance.num_show, position, Vector2(0f, 0f), 0f, Color.White, "");
            // The timeline runs a 0.5 s colour tween, then a parallel group: a 2 s climb and a
            // 1.25 s fade. The waypoints alternate between x + 10 and x every 20 px up, so the
            // label zigzags up to (x + 10, y − 100). All targets come from the start position read
            // here.
            TweenEngine.Timeline.createSequence()
                .beginSequence()
                .push(Tween.to(_number_show, (int)TweenAccesors.TweenTools.VALUE_PROPERTIES.COLOR, 0.5f).target(0.45f, 0.45f).ease(TweenEquations.easeNone))
                .beginParallel()
                .push(Tween.to(_number_show, (int)TweenAccesors.TweenTools.FLOAT_PROPERTIES.POSE, 2f).target(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 100).ease(TweenEquations.easeNone)
                .waypoint(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 10)
                .waypoint(_number_show.getPosition().X, _number_show.getPosition().Y - 20)
                    .waypoint(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 40)
                    .waypoint(_number_show.getPosition().X, _number_show.getPosition().Y - 60)
                    .waypoint(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 80)
                .Delay(0.05f))
                .push(Tween.to(_number_show, (int)TweenAccesors.TweenTools.VALUE_PROPERTIES.TRANSPARENCY, 1.25f).target(0.0f).ease(TweenEquations.easeNone).Delay(0.05f))
                .end()
                .end().start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete_callback);
        }

        public void Update()
        {
            if (_complete_callback.is_finished)
            {
                GamePlay.Instance.listOfMovingScore.Remove(this);
            }
        }

        private void AddScore()
        {
            GamePlay.levelScore += score;
            // The bar grows by score × stepSize but never past bar_total_width. With the bar at 90
            // of 100, a score of 5 and a step of 3, the sum 105 is not below 100, so the bar is
            // set to 100.
            if (GamePlay.Instance.bar_length + score * GamePlay.stepSize < GamePlay.Instance.bar_total_width)
            {
                GamePlay.Instance.bar_length += score * GamePlay.stepSize;
            }
            else
            {
                GamePlay.Instance.bar_length = GamePlay.Instance.bar_total_width;
            }

               // This runs on every score, even when the bar is already full.
               GamePlay.Instance.InterSectWithBar(GamePlay.Instance.bar_length);

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // storer is static, so all ShowPoints objects share one counter; each Draw resets it
            // to 0 before the loop.
            storer = -1;
            String digit_name;
            storer = 0;
            while (storer < myScore.Length)
            {
                // The sprite name is the colour plus one digit character; an orange score of 120
                // draws "orange1", "orange2" and "orange0" at x offsets 0, 15 and 30.
                digit_name = image_name + myScore.Substring(storer, 1);
                _number_show.SetImagename(digit_name);
                spriteBatch.Draw(_number_show._image, _number_show.getPosition() + Vector2(storer * 15, 0), _number_show.getSource(), _number_show.getColor(), _number_show.getAngle(), _number_show.getCenter(), _number_show.getScale(), SpriteEffects.None, 0);
                storer++;
            }
        }
    }
}
