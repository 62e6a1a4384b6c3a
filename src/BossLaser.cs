/*
 * Defines a boss enemy that, from its first update, fires a continuous spiral of eight bullets per
 * update, each aimed 8 degrees further round than the one before. Contact with the player, hits
 * from player bullets, death with score and explosions, and hit-flash drawing work as in the
 * accelerating boss, reading and writing health, hit, dead and remove on the Enemy base. Firing
 * ends once shootCont reaches 32000 plus shootTime. This class has no start delay and no
 * off-screen removal check.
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
    class BossLaser : Enemy
    {
        int wait; //Tiempo que tarda en empezar a moverse
        int shootTime; //Tiempo que pasa disparando el enemigo
        int shootColor; //Color de los disparos del enemigo primer nivel
        bool speedUp=true;
        int holdSpeedCont=0;
        int waitCont=0; //contador de espera
        int shootCont=0; //contador de disparo
        float shootSpeedX = 1.5f;
        float shootSpeedY = 1.5f;
        bool reverse=true; //Para poder cambiar la direccion de los disparos
        int shootType=0;
        int conti=0;
        bool right=true;
        /// <summary>
        /// Angle index of the spiral. It persists across updates, so each update continues the
        /// spiral where the previous one stopped.
        /// </summary>
        int i=0;
        int increment=2;

        public BossLaser(float posX, float posY, int wait, int shootTime, int shootColor)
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
            // Same overlap test as the accelerating boss: the player's box at offsets 4 to 12
            // against the boss box at 2 to 15.
            if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 1 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 1)
            {
                chica.died();
            }
        }

        private void checkCollidesBullet(List<Bullet> playerBulletList, ScoreManager scoreManager)
        {
            foreach (PlayerBullet b in playerBulletList)
            {
                // One point per bullet is tested against the full box, and damage from several
                // bullets in one update adds up.
                if (b.pos.X + 1.5 >= pos.X && b.pos.X + 1.5 <= pos.X + frameSize.X && b.pos.Y + 7 >= pos.Y && b.pos.Y + 7 <= pos.Y + frameSize.Y)
                {
                    healthPoints -= b.damagePoints;
                    hit = true;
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

            hit = false;
            checkCollidesPlayer(chica,audioManager);
            checkCollidesBullet(playerBulletList, scoreManager);       

            // Scoring, the seeded Random and the 6 to 8 explosions match the accelerating boss.
            if (healthPoints <= 0)
            {
                dead = true;
                remove = true;
                scoreManager.addPoints(400);
                audioManager.playSound(1, 400, 0);

                rand = new Random((int)(pos.X + pos.Y + time));
                int times = rand.Next(5,8);

                //Explosion
                for (int a = 0; a <= times; a++)
                {
                    enemyList.Add(new EnemyExplosion1(pos.X + frameSize.X / 2 + rand.Next(0, 32) - 16, pos.Y + frameSize.Y / 2 + rand.Next(0, 32) - 16,
                             rand.Next(0, 4) - 1, rand.Next(0, 4) - 1, rand.Next(0, 2), rand.Next(8, 17),rand.Next(0,4)));
                }
            }

            float rx, ry;
            

            // shootCont grows by 8 per update whether or not a bullet fires. Firing therefore
            // lasts (32000 + shootTime) / 8 updates, which is 4000 plus an eighth of shootTime.
            for (int j = 0; j < 8; j++)
            {
                if (shootCont < (32000 + shootTime))
                {
                    // i moves in steps of 4, so i % 32 exceeds 24 only at 28. One bullet in eight,
                    // the last of each update's batch, gets color 2. For example, i = 28, 60 and
                    // 92 give color 2.
                    if (i % 32 > 24)
                        shootColor = 2;
                    else
                        shootColor = 0;
                    // The angle is i times 2 degrees, so one update's eight bullets sweep 64
                    // degrees. cos and sin repeat every 180 values of i, so the aim wraps even as
                    // i keeps growing.
                    rx = (float)Math.Cos(i * Math.PI / 90.0);
                    ry = (float)Math.Sin(i * Math.PI / 90.0);
                    float long1 = (float)Math.Sqrt(Math.Pow(rx, 2) + Math.Pow(ry, 2));
                    if (long1 != 0)
                    {
                        rx /= long1;
                        ry /= long1;
                    }
                    // Speed stays at the fields' initial 1.5 on both axes, because nothing in this
                    // class changes them.
                    enemyBulletList.Add(new EnemyRegularBullet(pos.X + 5, pos.Y + 5, shootSpeedX * rx, shootSpeedY * ry, shootColor));

                    if (i == 179)
                    {
                        i = 0;
                    }
                    else
                    { i += 4; }
                }
                shootCont++;
            }

            animationManager(time);
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            drawPos.X = (float)Math.Truncate(pos.X);
            drawPos.Y = (float)Math.Truncate(pos.Y);

            // The hit frame uses layer depth 0.0 and the normal frame 0.6, so the two sort
            // differently against other sprites when the batch sorts by depth.
            if (hit)
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + (currentFrame.Y + 1) * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.0F);
            else
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + currentFrame.Y * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.6F);
        }
    }
}
