/*
 * Defines a boss enemy that waits for a start delay and then fires a ring of fifteen bullets every
 * sixteen updates, with a ring speed that rises and falls over time. Each update first checks
 * contact with the player and with player bullets. It then handles death by awarding points and
 * spawning explosion enemies, runs the firing schedule, and finally flags the boss for removal if
 * it leaves the 320 by 240 play area. Health and the hit, dead and remove flags live on the Enemy
 * base. Draw reads the hit flag back to show a flash frame on any update in which a bullet landed.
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
    class BossAceleracion : Enemy
    {
        int wait; //Tiempo que tarda en empezar a moverse
        int shootTime; //Tiempo que pasa disparando el enemigo
        int shootColor; //Color de los disparos del enemigo primer nivel
        /// <summary>
        /// speedUp says whether ring speed is rising or falling. holdSpeedCont counts volleys spent
        /// waiting, up to 32, before speed starts to change in the current phase.
        /// </summary>
        bool speedUp=true;
        int holdSpeedCont=0;
        int waitCont=0; //contador de espera
        int shootCont=0; //contador de disparo
        /// <summary>
        /// Both components always change by the same amount, so they stay equal and each ring stays
        /// circular rather than oval.
        /// </summary>
        float shootSpeedX = 1.5f;
         float shootSpeedY = 1.5f;
         bool reverse=true; //Para poder cambiar la direccion de los disparos
         /// <summary>
         /// Cycles 0 to 3, once per volley, and picks which angular offset the next ring uses.
         /// </summary>
         int shootType=0;
         int conti=0;
         bool right=true;

        /// <summary>
        /// wait is later compared for equality with a counter that starts at 0, so a wait of 0
        /// makes the boss fire from its first update.
        /// </summary>
        public BossAceleracion(float posX, float posY, int wait, int shootTime, int shootColor)
            : base(posX, posY)
        {
            classID = 0;
            healthPoints = 512; // 512 guapa para meterle leña

            pos.X = posX;
            pos.Y = posY;
            speed.X = 0;
            speed.Y = 0.5f; //0.5 de la hostia
            this.wait = wait;
            this.shootTime = shootTime;
            this.shootColor = shootColor;
            frameSize.X = 16;
            frameSize.Y = 16;
            currentFrame.X = 0;
            currentFrame.Y = 0;
            sheetSize.X = 0;
            sheetSize.Y = 0;
            sheetPosY = 30;
        }

        private void checkCollidesPlayer(Player chica,AudioManager audioManager)
        {
            // Tests overlap between the player's inner box, at offsets 4 to 12 on each axis, and
            // the boss box shrunk to offsets 2 to 15. Any overlap kills the player at once,
            // whatever the boss's health.
            if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 1 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 1)
            {
                chica.died();
            }
        }

        private void checkCollidesBullet(List<Bullet> playerBulletList, ScoreManager scoreManager)
        {
            // Each bullet is tested by a single point, 1.5 right and 7 down from its position,
            // against the full 16 by 16 box. Several bullets can land in one update, and their
            // damage adds up.
            foreach (PlayerBullet b in playerBulletList)
            {
                if (b.pos.X + 1.5 >= pos.X && b.pos.X + 1.5 <= pos.X + frameSize.X && b.pos.Y + 7 >= pos.Y && b.pos.Y + 7 <= pos.Y + frameSize.Y)
                {
                    healthPoints -= b.damagePoints;
                    hit = true;
                    // The bullet is also moved far below the screen, so it no longer overlaps the
                    // boss before the list is pruned.
                    b.remove = true;
                    b.pos.Y = 2000;
                }
            }
        }

        public void animationManager(int time)
        {
        }

        public override void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, List<Bullet> enemyBulletList, List<Enemy> enemyList ,AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            if (dead)
            {
                return;
            }

            // Cleared every update, so draw shows the flash frame only on updates where a bullet
            // actually hit.
            hit = false;
            checkCollidesPlayer(chica,audioManager);
            checkCollidesBullet(playerBulletList, scoreManager);       

            // One large hit can push health below zero, and any value at or below zero counts.
            // Death happens only once, because dead makes every later update return at the top.
            if (healthPoints <= 0)
            {
                dead = true;
                remove = true;
                scoreManager.addPoints(400);
                audioManager.playSound(1, 400, 0);

                // The seed mixes position and time, so the burst depends on where and when the
                // boss died. times is 5 to 7 and the loop bound is inclusive, so 6 to 8 explosions
                // spawn. Each is offset -16 to 15 pixels from the sprite centre and drifts -1 to 2
                // per axis.
                rand = new Random((int)(pos.X + pos.Y + time));
                int times = rand.Next(5,8);

                //Explosion
                for (int a = 0; a <= times; a++)
                {
                    enemyList.Add(new EnemyExplosion1(pos.X + frameSize.X / 2 + rand.Next(0, 32) - 16, pos.Y + frameSize.Y / 2 + rand.Next(0, 32) - 16,
                             rand.Next(0, 4) - 1, rand.Next(0, 4) - 1, rand.Next(0, 2), rand.Next(8, 17),rand.Next(0,4)));
                }
            }

            // waitCont goes up by one per update until it equals wait. After that the else branch
            // stops running and the firing block takes over.
            if (waitCont == wait) //Para que espere a empezar a disparar
            {
                // shootCont starts at 0, so the first firing update fires a volley. Another
                // follows every 16 updates, for 6000 plus shootTime updates in all.
                if (shootCont < (6000+shootTime)) //Para que pare de disparar
                {
                    if (shootCont % 16 == 0)
                    {
                        //Efecto de cambio de direccion de los disparos
                        reverse = !reverse;

                        //Balas en abanico
                        shootType++;
                        if (shootType == 4) shootType = 0;

                        //Efecto de ir cada vez mas lento y luego cada vez mas rapido
                        conti++;
                        float aux = 0;
                        float aux2 = 0;
                        // Each phase first holds for 32 volleys while holdSpeedCont counts to 32,
                        // then changes speed on every later volley. Rising from 1.5, speed steps
                        // by 0.05 up to 2, by 0.075 up to 2.5 and by 0.1 up to 3. One volley with
                        // no change then flips to falling and resets the hold. Float rounding
                        // shifts the exact stopping points slightly.
                        if (speedUp)
                        {
                            if (holdSpeedCont == 32)
                            {
                                if (shootSpeedX < 2)
                                {
                                    shootSpeedX += 0.05f;
                                    shootSpeedY += 0.05f;
                                }
                                else if (shootSpeedX < 2.5f)
                                {
                                    shootSpeedX += 0.075f;
                                    shootSpeedY += 0.075f;
                                }
                                else if (shootSpeedX < 3)
                                {
                                    shootSpeedX += 0.1f;
                                    shootSpeedY += 0.1f;
                                }
                                else
                                {
                                    speedUp = false;
                                    holdSpeedCont = 0;
                                }
                            }
                            else
                                ++holdSpeedCont;
                        }
                        else
                        {
                            // Falling works the same way: steps of 0.15 while above 2, then 0.1
                            // while above 1.5. Then speed flips back to rising, so the cycle
                            // repeats for as long as firing lasts.
                            if (holdSpeedCont == 32)
                            {
                                if (shootSpeedX > 2)
                                {
                                    shootSpeedX -= 0.15f;
                                    shootSpeedY -= 0.15f;
                                }
                                else if (shootSpeedX > 1.5f)
                                {
                                    shootSpeedX -= 0.1f;
                                    shootSpeedY -= 0.1f;
                                }
                                else
                                {
                                    speedUp = true;
                                    holdSpeedCont = 0;
                                }
                            }
                            else
                                ++holdSpeedCont;
                        }

                        // i covers 180 steps of 2 degrees, one full circle. A cos and sin pair
                        // already has length 1, so dividing by long1 only removes rounding error.
                        for (int i = 0; i < 180; ++i)
                        {
                            aux = (float)Math.Cos(i * Math.PI / 90.0);
                            aux2 = (float)Math.Sin(i * Math.PI / 90.0);
                            float long1 = (float)Math.Sqrt(Math.Pow(aux,2) + Math.Pow(aux2,2));
                            if (long1 != 0)
                            {
                                aux /= long1;
                                aux2 /= long1;
                            }
                            // Each pattern keeps the angles where i mod 24 equals one of two
                            // values 12 apart, which gives 15 bullets spaced 24 degrees apart.
                            // Type 0 starts at 0 degrees, type 2 at 8, and types 1 and 3 at 16, so
                            // successive volleys shift by 0, 16, 8, 16. Every bullet spawns 5
                            // pixels in from the top-left corner with color value 2.
                            if (shootType == 0)
                            {
                                if (i % 24 == 0)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                                if (i % 24 == 12)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                            }
                            if (shootType == 1)
                            {
                                if (i % 24 == 8)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                                if (i % 24 == 20)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                            }
                            if (shootType == 2)
                            {
                                if (i % 24 == 16)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                                if (i % 24 == 4)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                            }
                            if (shootType == 3)
                            {
                                if (i % 24 == 8)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                                if (i % 24 == 20)
                                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * aux, shootSpeedY * aux2, 2));
                            }
                        }
                    }
                    // Counts every update inside the firing window, not only the volleys.
                    ++shootCont;

                }
            }
            else ++waitCont;

            //Cuando sale de la pantalla, desaparece
            if (pos.X <= 0 || pos.X >= 320 || pos.Y <= -32 || pos.Y >= 240) { remove = true; }

            animationManager(time);
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // Truncation toward zero draws at whole pixels, so 10.7 is drawn at 10.
            drawPos.X = (float)Math.Truncate(pos.X);
            drawPos.Y = (float)Math.Truncate(pos.Y);

            // Sheet cells are 18 by 18: the 16 pixel frame plus a 2 pixel margin. While hit, the
            // source rectangle moves one cell down to the flash frame.
            if (hit)
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + (currentFrame.Y + 1) * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.6F);
            else
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + currentFrame.Y * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.6F);
        }
    }
}
