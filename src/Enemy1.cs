/*
 * A basic enemy that flies in a straight line at a fixed per-frame velocity, kills the player on
 * contact and loses health to player bullets. Each update clears the hit flag, runs both collision
 * checks, handles death, moves, and then applies the screen entry and exit rules. Animation
 * advances even after death. On death it awards 40 points, plays a sound and appends explosions to
 * the same enemy list it lives in, and draw uses the hit flag from that update to pick the flash
 * row.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    class Enemy1 : Enemy
    {
        public Enemy1(float posX, float posY, float speedX, float speedY) : base(posX, posY)
        {
            classID = 0;
            // Two health points; the enemy dies on the update where accumulated bullet damage
            // brings this to zero or below.
            healthPoints = 2;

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
        }
        
        void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // Inset boxes: player x+4..x+12 against enemy x+2..x+12 (frame width 13 minus 1), and
            // the same on Y. Example: an enemy at x 100 spans 102..112, so a player at x 90
            // (94..102) just touches it.
            if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 1 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 1)
            {
                chica.died();
            }
        }

        void checkCollidesBullet(List<Bullet> playerBulletList, ScoreManager scoreManager)
        {
            foreach (PlayerBullet bullet in playerBulletList)
            {
                // The bullet box is 3 wide and 14 tall against the full 13 by 13 frame. break
                // limits damage to one bullet per update, and parking the bullet at y 2000 keeps
                // enemies updated later this frame from counting it again before it is removed.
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
                    // The cast binds before %, so the sound index is 4 or 5 by the parity of Y;
                    // for an odd negative Y the C# remainder is -1, giving 3.
                    audioManager.playSound(4 + (int)(pos.Y) % 2, 400, 0f);
                    rand = new Random((int)(pos.X + pos.Y + time));

                    // Next(3, 6) yields 3 to 5 and x runs up to i inclusive, so 4 to 6 explosions
                    // are spawned, each within 12 px of the centre with speeds of -1 to 2 per
                    // axis.
                    for (int i = rand.Next(3, 6), x = 0; x <= i; x++)
                    {
                        enemyList.Add(new EnemyExplosion1(pos.X + frameSize.X / 2 + rand.Next(0, 25) - 12, pos.Y + frameSize.Y / 2 + rand.Next(0, 25) - 12, rand.Next(0, 4) - 1,
                                                           rand.Next(0, 4) - 1, rand.Next(0, 2), rand.Next(8, 17), rand.Next(0, 4)));
                    }
                }
                
                pos.X += speed.X;
                pos.Y += speed.Y;

                // Removal is armed only once the enemy first enters the -16..320 by -32..240 area,
                // so an enemy spawned at x -136 survives its approach.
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
            // The hit flash uses the sprite row one step (frame height plus 2 px spacing) below
            // the normal row.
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
