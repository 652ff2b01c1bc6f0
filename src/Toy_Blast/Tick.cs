/*
 * Animates a mark flying onto one slot icon. The constructor plays "ring" and starts a tween
 * timeline on an "assets_9" texture. The timeline first scales the mark to 2, then moves it to
 * that icon's position plus (15, 15) while shrinking it to 0.4. Update must run each frame: once
 * the completion flag is set, it plays "special", spawns a removal animation at the mark and kills
 * its tweens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Toy_Blast.Code_Files;
namespace Toy_Blast
{
    class Tick:Shared.StaticThing
    {
        TweenAccesors.TweenTexture2D tick;
        OnComlpete comlpete;

        public int position;
        public Tick(int index)
        {
            position = index;
            Shared.AudioManager.PlaySound("ring");

            // index must be valid for GamePlay.Instance._list_of_target.
            Vector2 orignalPosition = (GamePlay.Instance._list_of_target[index].position + new Vector2(15, 15));
            tick = new TweenAccesors.TweenTexture2D(GamePlay.Instance.game_assets, new Vector2(240,400), new Vector2(0, 0), 0, Color.White, "assets_9");
             comlpete = new OnComlpete();
            TweenEngine.Timeline.createSequence().beginSequence().push(TweenEngine.Tween.to(tick, (int)TweenAccesors.TweenTexture2D.Tweens.SCALE_XY, 0.6f).target(2, 2).ease(TweenEngine.TweenEquations.easeNone))
             .beginParallel()
             .push(TweenEngine.Tween.to(tick,(int)TweenAccesors.TweenTexture2D.Tweens.POS_XY,0.6f).target(orignalPosition.X,orignalPosition.Y).ease(TweenEngine.TweenEquations.easeNone))
             .push(TweenEngine.Tween.to(tick,(int)TweenAccesors.TweenTexture2D.Tweens.SCALE_XY,0.6f).target(0.4f,0.4f).ease(TweenEngine.TweenEquations.easeNone))
             .end()
             .end().start(Shared.ScreenManager._instance.tweenManager).setCallback(comlpete);

        }
        public void Update(int indexToRemove)
        {
            if(comlpete.is_finished)
            {
                Shared.AudioManager.PlaySound("special");
                // Clearing the flag makes this branch run once per completion.
                comlpete.is_finished = false;
                GamePlay.Instance._listOfSpineAnimations.Add(new SpineAnimation(tick.getPosition(), "danxiao_remove_1", "danxiao_remove_1"));


                Shared.ScreenManager._instance.tweenManager.killTarget(tick);
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
           
                // The orientation scale multiplies the tweened scale.
                spriteBatch.Draw(tick._image, tick.getPosition(), tick.getSource(), tick.getColor(), tick.getRotation(), tick.getCenter(), tick.getScale()* GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
            
        }
    }
}
