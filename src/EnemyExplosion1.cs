/*
 * A short explosion sprite kept in the enemy list: it drifts at a fixed speed, can stay hidden for
 * appearWait updates while it moves, and removes itself when its lifetime reaches explosionTime.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    class EnemyExplosion1 : Enemy
    {
        float transparencyLevel = 1;
        int explosionTime = 0;
        int appearWait = 0;

        /// <summary>
        /// typeID 0 picks an 18-pixel frame at sheet x 30 and typeID 1 a 13-pixel frame at x 48;
        /// any other value leaves the frame size and sheet position as the base class set them.
        /// </summary>
        public EnemyExplosion1(float posX, float posY, float speedX, float speedY, int typeID, int explosionTime, int appearWait)
            : base(posX, posY)
        {
            classID = 999;
            pos.X = posX;
            pos.Y = posY;
            speed.X = speedX;
            speed.Y = speedY;
            this.explosionTime = explosionTime;
            this.appearWait = appearWait;
            if (typeID == 0)
            {
                frameSize.X = 18;
                frameSize.Y = 18;
                sheetPosX = 30;
                sheetPosY = 0;
            }
            else if (typeID == 1)
            {
                frameSize.X = 13;
                frameSize.Y = 13;
                sheetPosX = 48;
                sheetPosY = 0;
            }
            currentFrame.X = 0;
            currentFrame.Y = 0;
            sheetSize.X = 0;
            sheetSize.Y = 0;
            

        }

        public override void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, List<Bullet> enemyBulletList, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            pos += speed;

            if (explosionTime - lifetime < 5) transparencyLevel -= 0.2f;
            
            // Removal waits for lifetime to equal explosionTime exactly, and lifetime stops
            // counting up once that happens.
            if (lifetime == explosionTime) remove = true;
            else lifetime++;

            // The countdown runs alongside the movement, so the sprite appears at wherever it has
            // drifted by then.
            if (appearWait > 0) appearWait--;
           
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            if (appearWait == 0)
            {
                // Drawn at depth 0.45, in front of the boss body and its balls.
                spriteBatch.Draw(spriteSheet, pos, new Rectangle(sheetPosX + currentFrame.X * frameSize.X, sheetPosY + currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.45f);
            }
        }
    }
}
