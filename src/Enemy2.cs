/*
 * An enemy that drifts at a fixed velocity and fires square bullets on a fixed cadence,
 * alternating between two colors in runs of configurable length. It shares the basic enemy's
 * contact kill, bullet damage, death explosions and screen rules, but it has 128 health points and
 * plays sound 1 when destroyed. Each update checks collisions and death first, then the shot
 * timer, then moves. Shots start from the current centre, with the enemy's own velocity added to
 * the shot direction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    class Enemy2 : Enemy
    {
        /// <summary>
        /// Number of idle updates between shots; shootCont counts up to it, so a shot comes every
        /// shootWait + 1 updates.
        /// </summary>
        int shootWait;
        int color1;
        int color2;
        /// <summary>
        /// Run lengths: color1Cont shots of color1, then color2Cont shots of color2, repeating.
        /// currentColor (1 or 2) and currentColorCont track the position in that cycle.
        /// </summary>
        int color1Cont;
        int color2Cont;
        int currentColor = 1;
        int currentColorCont = 0;

        float shootDirX;
        float shootDirY;

        int shootCont = 0;

        public Enemy2(float posX, float posY, float speedX, float speedY, float shootDirX, float shootDirY, int shootWait, int color1, int color2, int color1Cont, int color2Cont)
            : base(posX, posY) {
            classID = 0;
            healthPoints = 128;

            pos.X = posX;
            pos.Y = posY;

            speed.X = speedX;
            speed.Y = speedY;

            frameSize.X = 13;
            frameSize.Y = 13;

            currentFrame.X = 0;
            currentFrame.Y = 0;

            sheetSize.X = 0;
            sheetSize.Y = 0;

            this.shootDirX = shootDirX;
            this.shootDirY = shootDirY;
            this.shootWait = shootWait;
            this.color1 = color1;
            this.color2 = color2;
            this.color1Cont = color1Cont;
            this.color2Cont = color2Cont;
        }

        void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // Same inset boxes as the basic enemy: player x+4..x+12 against enemy x+2..x+12, and
            // likewise on Y.
            if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 1 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 1)
            {
                chica.died();
            }
        }

        void checkCollidesBullet(List<Bullet> playerBulletList, ScoreManager scoreManager)
        {
            foreach (PlayerBullet bullet in playerBulletList)
            {
                // At most one bullet counts per update; the bullet is parked at y 2000 so enemies
                // updated later this frame ignore it.
                if (bullet.pos.X + 3 >= pos.X && bullet.pos.X + 0 <= pos.X + frameSize.X && bullet.pos.Y + 14 >= pos.Y && bullet.pos.Y + 0 <= pos.Y + frameSize.Y)
                {
                    healthPoints -= bullet.damagePoints;
                    hit = true;
                    bullet.remove = true;
                    bullet.pos.Y = 2000;
                    break;
                }
            }
        }

        public void animationManager(int time)
        {
            if (time % 16 < 8)
                currentFrame.X = 0;
            else
                currentFrame.X = 1;
        }

        public override void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, List<Bullet> enemyBulletList, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            if (!dead)
            {
                hit = false;
                checkCollidesPlayer(chica, audioManager);
                checkCollidesBullet(playerBulletList, scoreManager);

                if (healthPoints <= 0)
                {
                    dead = true;
                    remove = true;
                    scoreManager.addPoints(40);
                    audioManager.playSound(1, 400, 0f);
                    rand = new Random((int)(pos.X + pos.Y + time));

                    // Spawns 4 to 6 explosions, each within 12 px of the centre, from a generator
                    // seeded with position and time.
                    for (int i = rand.Next(3, 6), x = 0; x <= i; x++)
                    {
                        enemyList.Add(new EnemyExplosion1(pos.X + frameSize.X / 2 + rand.Next(0, 25) - 12, pos.Y + frameSize.Y / 2 + rand.Next(0, 25) - 12, rand.Next(0, 4) - 1,
                                                           rand.Next(0, 4) - 1, rand.Next(0, 2), rand.Next(8, 17), rand.Next(0, 4)));
                    }
                }

                // Example with shootWait 1: shootCont goes 0, then 1 (fire and reset to 0), so
                // every second update fires. A negative shootWait is never reached, and then the
                // enemy never shoots.
                if (shootCont == shootWait)
                {
                    if (currentColor == 1)
                    {
                        // Bullet velocity is the shot direction plus the enemy's own speed:
                        // direction (2.5, 0) while moving at (0, 0.5) gives (2.5, 0.5).
                        enemyBulletList.Add(new EnemySquareBullet(pos.X + frameSize.X / 2, pos.Y + frameSize.Y / 2, shootDirX + speed.X, shootDirY + speed.Y, color1));
                        currentColorCont++;
                        // The count is incremented before the comparison, so a run length of 0 is
                        // never matched and the enemy stays on that color. With 32 and 32 it fires
                        // 32 shots of each color in turn.
                        if (currentColorCont == color1Cont)
                        {
                            currentColorCont = 0;
                            currentColor = 2;
                        }
                    }
                    else
                    {
                        enemyBulletList.Add(new EnemySquareBullet(pos.X + frameSize.X / 2, pos.Y + frameSize.Y / 2, shootDirX + speed.X, shootDirY + speed.Y, color2));
                        currentColorCont++;
                        if (currentColorCont == color2Cont)
                        {
                            currentColorCont = 0;
                            currentColor = 1;
                        }
                    }

                    shootCont = 0;
                }
                else
                    shootCont++;

                pos.X += speed.X;
                pos.Y += speed.Y;

                // Removal is armed only after the enemy first enters the play area, as in the
                // basic enemy.
                if (!inScreen)
                {
                    if (pos.X >= -16f && pos.X <= 320f && pos.Y >= -32f && pos.Y <= 240)
                        inScreen = true;
                }
                else
                {
                    if (pos.X <= -16f || pos.X >= 320f || pos.Y <= -32f || pos.Y >= 240)
                        remove = true;
                }
            }

            animationManager(time);
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // hit is cleared at the start of every update and set only by a bullet hit, so the
            // flash shows only until the next update.
            if (hit)
                spriteBatch.Draw(spriteSheet, pos,
                    new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + (currentFrame.Y + 1) * (frameSize.Y + 2),
                                  frameSize.X, frameSize.Y + 1),
                    Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            else
                spriteBatch.Draw(spriteSheet, pos,
                                        new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + currentFrame.Y * (frameSize.Y + 2),
                                                      frameSize.X + 1, frameSize.Y + 1),
                                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
        }
    }
}
