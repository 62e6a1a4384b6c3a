/*
 * A delayed explosion. The bullet waits in place for waitTime updates, then jumps by a small
 * random offset and plays a three-frame blast before removing itself. Only during the blast does
 * it test the player, who either absorbs it while absorbing the matching color (any color but 2)
 * or dies when the inner boxes overlap. Its draw depth falls a little every update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    public class EnemyExplosiveBullet : Bullet
    {
        int waitTime;
        Random rand;
        int animationCont = 0;
        int waitCont = 0;
        bool explode = false;
        float depth = 0f;

        public EnemyExplosiveBullet(float posX, float posY, int waitTime)
            : base(posX, posY)
        {
            classID = 0;

            pos.X = posX;
            pos.Y = posY;

            // Seeded from the spawn position, so bullets spawned at the same spot pick the same
            // offset.
            rand = new Random((int) (posX + posY));
            this.waitTime = waitTime;

            frameSize.X = 16;
            frameSize.Y = 16;

            currentFrame.X = 0;
            currentFrame.Y = 0;

            sheetSize.X = 0;
            sheetSize.Y = 0;

            sheetPosY = 27;
            depth = 0.653f;
        }

        void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // The outer test uses the full 16 by 16 player box against the bullet's inset box; the
            // kill test below uses tighter boxes on both sides.
            if (chica.pos.X + 16 >= pos.X + 2 && chica.pos.X + 0 <= pos.X + frameSize.X - 1 && chica.pos.Y + 16 >= pos.Y + 2 && chica.pos.Y + 0 <= pos.Y + frameSize.Y - 1)
            {
                //si el jugador esta absorbiendo
                if (color != 2 && chica.absorb && color == chica.absorbColor)
                {
                    remove = true;
                    chica.absorbed = true;
                }
                else if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 2 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 2)
                {
                    remove = true;
                    chica.died();
                }
            }
        }

        public void animationManager(int time)
        {
            if (time % 12 < 6)
                currentFrame.X = 0;
            else
                currentFrame.X = 1;
        }

        void checkRemove()
        {
            if (pos.X < -8f || pos.X > 320f || pos.Y < -10 || pos.Y > 240)
            {
                remove = true;
            }
        }

        public override void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            if (!explode)
            {
                if (waitCont == waitTime)
                {
                    explode = true;
                    waitCont = 0;
                    currentFrame.X = 1;
                    // Next(0, 12) - 6 shifts each axis by -6 to 5 pixels.
                    pos.X += rand.Next(0, 12) - 6;
                    pos.Y += rand.Next(0, 12) - 6;
                }
                else
                    waitCont++;
            }
            else
            {
                checkCollidesPlayer(chica, audioManager);
                // waitCont restarts at 0 on triggering and climbs to 12, and removal is flagged on
                // the following update, the 13th of the blast. Frames: 1 while waitCont is 0..4, 2
                // from 5, 3 from 10; 12 is not a multiple of 5, so there is no frame 4.
                if (waitCont == 12)
                    remove = true;
                else
                    waitCont++;

                if (waitCont % 5 == 0)
                    currentFrame.X++;
            }

            // Depth starts at 0.653 and drops by 0.0001 on every update, whether waiting or
            // exploding.
            depth -= 0.0001f;
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // Source x is frame × 18 + 1 (16 px frames with 2 px spacing), and y is one pixel
            // below sheetPosY.
            spriteBatch.Draw(spriteSheet, pos,
                new Rectangle(currentFrame.X * (frameSize.X + 2) + 1, sheetPosY + 1,
                              frameSize.X, frameSize.Y),
                Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, depth);
        }
    }
}
