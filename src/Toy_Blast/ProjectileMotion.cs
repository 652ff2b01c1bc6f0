/*
 * ProjectileMotion moves one sprite along an arc and spins it. The constructor turns a launch
 * angle in degrees and a speed into per-frame x and y velocities through valuesformation. Each
 * Update adds to the spin, then projectile_loop moves the sprite one step and applies gravity.
 * Once y reaches 1000 the object removes itself from GamePlay.Instance.listOfProjectileStone.
 */
namespace Toy_Blast
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using Shared;

    internal class ProjectileMotion
    {
        private int counter;
        public float currX;
        public float currY;
        private float power = 0.05f;
        private int rotate_sign;
        private float rotation;
        private float rotationSpeed;
        private const double g = 50.0;
        private int textureIndex;

        private double theta1;

        private float Scale_x;
        private float Scale_y;

        private float velocity_x;
        private float velocity_y;
        private string tex;
        private Vector2 position;

        private int vel;
        private float time;
        private float angle;

        private float x;
        private float y;

        public ProjectileMotion(string inTexture, float initialX, float initialY, int velocity, float angle, float inRotationSpeed, int index = 0)
        {
            this.tex = inTexture;
            this.vel = velocity;
            // valuesformation reads power and angle, so both must be assigned before it is called.
            this.power = velocity;
            this.angle = angle;
            this.x = initialX;
            this.y = initialY;
            this.valuesformation((int)initialX, (int)initialY);
            this.rotationSpeed = inRotationSpeed;
            this.textureIndex = index;
            // Next(0, 2) returns 0 or 1, so the spin direction is a 50/50 choice.
            if (MainPage.ran.Next(0, 2) == 0)
            {
                this.rotate_sign = 1;
            }
            else
            {
                this.rotate_sign = -1;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(GamePlay.Instance.game_elements, this.position, GamePlay._sprites[this.tex]._source, Color.White, GamePlay._sprites[this.tex].angle + MathHelper.ToRadians(this.rotate_sign * this.rotation), GamePlay._sprites[this.tex].center, 0.4f, SpriteEffects.None, 0f);
        }

        public int getX(double time)
        {
            // Closed-form x after a time, with angle passed straight to Math.Cos as radians.
            // Convert.ToInt16 rounds, and it throws OverflowException beyond ±32767.
            return Convert.ToInt16(this.vel * Math.Cos(this.angle) * time);
        }

        public int getY(double time)
        {
            // Closed-form height using g = 50: the launch term minus g·t²/2, each rounded to a
            // short.
            return (Convert.ToInt16((this.vel * Math.Sin(this.angle)) * time) - Convert.ToInt16((g * Math.Pow(time, 2.0)) / 2.0));
        }

        public void projectile_loop()
        {
            this.counter++;
            this.position.X = this.currX + this.velocity_x;
            // Screen y grows downward, so a positive velocity_y is subtracted to move the sprite
            // up.
            this.position.Y = this.currY - this.velocity_y;
            this.currX = this.position.X;
            this.currY = this.position.Y;
            // Constant pull of 1.5 per frame. Launched straight up at 1, after 10 frames
            // velocity_y is -14, so the piece falls about 14 px per frame.
            this.velocity_y -= 1.5f;
            // Cleanup happens inside Update, so the shared list changes during the update pass.
            if (this.position.Y >= 1000f)
            {
                GamePlay.Instance.listOfProjectileStone.Remove(this);
            }
        }

        public void Update()
        {
            this.rotation += this.rotationSpeed;
            this.projectile_loop();
        }

        public void valuesformation(int x, int y)
        {
            this.currX = x;
            this.currY = y;
            // Degrees to radians. For example, 90 gives velocity_x near 0 and velocity_y = power,
            // the launch velocity.
            this.theta1 = (Math.PI * this.angle) / 180.0;
            this.Scale_x = (float)Math.Cos(this.theta1);
            this.Scale_y = (float)Math.Sin(this.theta1);
            this.velocity_x = this.Scale_x * this.power;
            this.velocity_y = this.Scale_y * this.power;
        }
    }
}
