/*
 * A boss enemy that bounces inside the 256x240 field, ringed by 12 shield balls that stop player
 * bullets, and fires at most five bouncing bullets in its lifetime. Each update tests contact with
 * the player, then player bullets against the balls first and the body second, then moves, bounces
 * and places the ring around the body, and may fire. draw shows the body, a hit frame in any
 * update where a bullet struck it, and each ball with a highlight that fades after a strike. Once
 * its health reaches zero it is parked far below the screen.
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
    class BossBoing : Enemy
    {
        /// <summary>
        /// Reset for each bullet; when a ball stops the bullet, the body test for that bullet is
        /// skipped.
        /// </summary>
        bool shieldHit = false;

        //Rotation Variables
        float module;
        float directionX;
        float directionY;
        int numShields = 12;
        shieldBall[] shieldBallArray = new shieldBall[12];
        /// <summary>
        /// Only ever increases, so together with maxBalls it caps the total number of shots at
        /// five.
        /// </summary>
        int numBalls = 0;
        int maxBalls = 5;
        /// <summary>
        /// Toggled every update, so the ring advances one step on every other update.
        /// </summary>
        bool rotate = false;
        bool speedUp = true;
        int holdSpeedCont = 0;

        //Variables
        int wait, waitCont = 0;
        /// <summary>
        /// Counts updates; every 160th one arms a shot.
        /// </summary>
        int shootTime, shootCont = 0;
        int shootColor;
        float shootSpeedX = 1.5f;
        float shootSpeedY = 1.5f;
        bool shootWhenOk = false;
        bool reverse = true;
        int shootType = 0;

        int conti = 0;

        bool right = true;

        int i = 0;

        int increment = 2;
        
        /// <summary>
        /// The fixed seed gives the same sequence of shot directions on every run.
        /// </summary>
        Random rand = new Random(0);

        public BossBoing(float posX, float posY, int wait, int shootTime, int shootColor)
            : base(posX, posY)
        {
            classID = 0;//Enemy Class Identification
            healthPoints = 1600;
            pos.X = posX;
            pos.Y = posY;
            speed.X = 1;
            speed.Y = -2;
            this.wait = wait;
            this.shootTime = shootTime;
            this.shootColor = shootColor;
            frameSize.X = 24;
            frameSize.Y = 24;
            currentFrame.X = 0;
            currentFrame.Y = 0;
            sheetSize.X = 0;
            sheetSize.Y = 0;
            sheetPosY = 66;

            for (int x = 0; x < numShields; x++)
            {
                // Each step of i is 2 degrees, so balls 0..11 sit at 0..220 degrees in 20-degree
                // steps, which leaves a 140-degree gap between the last ball and the first.
                shieldBallArray[x].i = x * 10;
            }

            }

        private void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // The player's inner box, pixels 4..12, is tested against the body inset by 2 pixels
            // at the top left and 1 at the bottom right.
            if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 1 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 1)
            {
                 chica.died();
            }
        }

        private void checkCollidesBullet(List<Bullet> playerBulletList, ScoreManager scoreManager)
        {
            // foreach casts each entry, so every item in the list must be a PlayerBullet.
            foreach (PlayerBullet x in playerBulletList)
            {
                if (!x.hit)
                {
                    shieldHit = false;
                    for (int y = 0; y < numShields; y++)
                    {
                        // The bullet box, 3x14, is tested against a 12x12 ball box; the first ball
                        // that touches takes the bullet.
                        if (x.pos.X + 3 >= shieldBallArray[y].pos.X && x.pos.X + 0 <= shieldBallArray[y].pos.X + 12 && x.pos.Y + 14 >= shieldBallArray[y].pos.Y && x.pos.Y + 0 <= shieldBallArray[y].pos.Y + 12)
                        {
                            shieldHit = true;
                            x.hit = true;
                            shieldBallArray[y].touchedValue = 8;
                            // Neighbours one and two places away are raised to 4 and 2 but never
                            // lowered. The indexes stop at the array ends instead of wrapping, so
                            // ball 0 and ball 11 do not spread to each other.
                            if (y + 1 < numShields && shieldBallArray[y + 1].touchedValue < 4) shieldBallArray[y + 1].touchedValue = 4;
                            if (y + 2 < numShields && shieldBallArray[y + 2].touchedValue < 2) shieldBallArray[y + 2].touchedValue = 2;

                            if (y - 1 >= 0 && shieldBallArray[y - 1].touchedValue < 4) shieldBallArray[y - 1].touchedValue = 4;
                            if (y - 2 >= 0 && shieldBallArray[y - 2].touchedValue < 2) shieldBallArray[y - 2].touchedValue = 2;
                            break;

                        }

                    }
                    if (!shieldHit)
                    {
                        // Only the bullet's center point, (x+1.5, y+7), has to be inside the body
                        // frame.
                        if (x.pos.X + 1.5 >= pos.X && x.pos.X + 1.5 <= pos.X + frameSize.X && x.pos.Y + 7 >= pos.Y && x.pos.Y + 7 <= pos.Y + frameSize.Y)
                        {

                            healthPoints -= x.damagePoints;
                            hit = true;
                            x.hit = true;
                        }
                    }
                }
            }
        }

        public void animationManager(int time)
        {
        }


        public override void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, List<Bullet> enemyBulletList,List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {

            if (dead)
            {
                // Moved far below the screen, with its shield balls, rather than removed from the
                // list.
                pos.Y = 2000;
                for (int x = 0; x < numShields; x++) shieldBallArray[x].pos.Y = 2000;
            }
            else
            {
                // Cleared each update, so the hit frame shows only for the update a bullet landed.
                hit = false;

                checkCollidesPlayer(chica, audioManager);
                checkCollidesBullet(playerBulletList, scoreManager);

                // Death is set after the collision checks; movement and shooting still run in this
                // update.
                if (healthPoints <= 0) dead = true;

                //Movement
                pos.X += speed.X;
                pos.Y += speed.Y;

                // The speed flips but the position is not clamped, so the next step carries the
                // boss back inside.
                if (pos.X < 0 || pos.X + frameSize.X > 256) speed.X = -speed.X;
                if (pos.Y < 0 || pos.Y + frameSize.Y > 240) speed.Y = -speed.Y;
                //Rotación Pelotitas
                for (int x = 0; x < numShields; x++)
                {
                    // A struck ball starts at 8 and counts down once per update, so its highlight
                    // lasts 8 updates.
                    if (shieldBallArray[x].touchedValue > 0) shieldBallArray[x].touchedValue--;

                    if (rotate)
                    {
                        shieldBallArray[x].i++;
                        // Wrapping at 180 closes the full circle, since 180 steps of 2 degrees
                        // make 360.
                        shieldBallArray[x].i = shieldBallArray[x].i % 180;
                    }

                    directionX = (float)Math.Cos((shieldBallArray[x].i) * Math.PI / 90);
                    directionY = (float)Math.Sin((shieldBallArray[x].i) * Math.PI / 90);

                    module = (float)Math.Sqrt(Math.Pow(directionX, 2) + Math.Pow(directionY, 2));
                    if (module != 0)
                    {
                        directionX /= module;
                        directionY /= module;
                    }

                    // A radius of 24 around pos + 7 centers each 13-pixel ball on the body, whose
                    // middle is at about pos + 13.
                    shieldBallArray[x].pos.X = directionX * 24 + pos.X + 7;
                    shieldBallArray[x].pos.Y = directionY * 24 + pos.Y + 7;

                }
                rotate = !rotate;       
                //Shooting
                if (shootCont % 160 == 159 && numBalls < maxBalls)
                {
                    
                    // Once armed, the shot waits until the body's center (pos + 13) is inside
                    // 64..192 in x and 64..176 in y, away from the edges; shootCont keeps counting
                    // while it waits.
                    shootWhenOk = true;
                }

                if (shootWhenOk)
                {
                    if (pos.X + 13 > 64 && pos.X + 13 < 192 && pos.Y + 13 > 64 && pos.Y + 13 < 176)
                    {
                        // Next(1, 3) gives 1 or 2, and 2 becomes -1, so each axis gets a random
                        // sign and the bullet flies on one of four diagonals at 1.5 per axis.
                        int randX = rand.Next(1, 3);
                        if (randX == 2) randX = -1;
                        int randY = rand.Next(1, 3);
                        if (randY == 2) randY = -1;
                        shootWhenOk = false;
                        numBalls++;
                        Vector2 bulletPos = new Vector2();
                        bulletPos.X = pos.X + 8;
                        bulletPos.Y = pos.Y + 8;
                        enemyBulletList.Add(new EnemyBoingBullet(bulletPos.X, bulletPos.Y, 1.5f * randX , 1.5f * randY, 2));
                    }
                }

                shootCont++;
                
            }
            animationManager(time);
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            drawPos.X = (float)Math.Truncate(pos.X);
            drawPos.Y = (float)Math.Truncate(pos.Y);
            if (hit) { //Only Works for the boss sprite
                // Frames are spaced frameSize + 2 = 26 pixels apart, and the hit frame sits one
                // row lower, at y 66 + 26 = 92.
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + (currentFrame.Y + 1) * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);//draw collision Sprite
            }
            else
            {
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + currentFrame.Y * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
            }

            //draw funny balls
            for(int x = 0; x < numShields; x++){

                // A touched value of 8 moves the ball from depth 0.5 to 0.49, so freshly struck
                // balls sort in front of untouched ones; the balls sit in front of the body at
                // 0.6.
                spriteBatch.Draw(spriteSheet, shieldBallArray[x].pos, new Rectangle(13 * 2, 66, 13, 13), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f-shieldBallArray[x].touchedValue/(100f * 8));
                // The highlight alpha is touchedValue / 8, so 8 gives full alpha and 4 gives half;
                // its depth is 0.01 lower so it lies on top of its ball.
                spriteBatch.Draw(spriteSheet, shieldBallArray[x].pos, new Rectangle(13 * 3, 66, 13, 13), Color.White * (shieldBallArray[x].touchedValue / 8f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.49f - shieldBallArray[x].touchedValue / (100f * 8)); 
            }

          
        }
    }
}
