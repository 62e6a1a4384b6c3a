/*
 * A straight-flying enemy bullet in color 0, 1 or 2, where the color picks its sprite row and
 * starting depth. Each update tests the player, flags removal when outside the play area, then
 * moves, animates and lowers the depth. Colors 0 and 1 can be absorbed, with a sound, by a player
 * absorbing that same color; color 2 never can.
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
    public class EnemyRegularBullet : Bullet
    {
        int animationCont = 0;
        float depth = 0f;

        public EnemyRegularBullet(float posX, float posY, float speedX, float speedY, int color)
            : base(posX, posY)
        {
            classID = 0;

            pos.X = posX;
            pos.Y = posY;

            speed.X = speedX;
            speed.Y = speedY;

            this.color = color;

            frameSize.X = 7;
            frameSize.Y = 7;

            currentFrame.X = 0;
            currentFrame.Y = 0;

            sheetSize.X = 0;
            sheetSize.Y = 0;

            // Any other color leaves sheetPosY at its inherited value and depth at 0. Rows are 9
            // px apart, which is the 7 px frame plus spacing.
            switch (color)
            { 
                case 0:
                    sheetPosY = 0;
                    depth = 0.652f;
                    break;
                case 1:
                    sheetPosY = 9;
                    depth = 0.651f;
                    break;
                case 2:
                    sheetPosY = 18;
                    depth = 0.650f;
                    break;
            }
        }

        void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // The outer 16 by 16 player box decides whether absorbing applies; dying needs the
            // tighter player x+4..x+12 box to overlap.
            if (chica.pos.X + 16 >= pos.X + 2 && chica.pos.X + 0 <= pos.X + frameSize.X - 1 && chica.pos.Y + 16 >= pos.Y + 2 && chica.pos.Y + 0 <= pos.Y + frameSize.Y - 1)
            {
                //si el jugador esta absorbiendo
                if (color != 2 && chica.absorb && color == chica.absorbColor)
                {
                    remove = true;
                    chica.absorbed = true;
                    // Plays sound 6 for color 0 and sound 7 for color 1.
                    audioManager.playSound(6 + color, 600, 0f);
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
            if (time % 16 < 8)
                currentFrame.X = 0;
            else
                currentFrame.X = 1;
        }

        void checkRemove()
        {
            // Strict comparisons keep bullets spawned exactly on an edge, so a stage 0 wall
            // starting at y 240 is not removed on its first update.
            if (pos.X < -8f || pos.X > 320f || pos.Y < -10 || pos.Y > 240)
            {
                remove = true;
            }
        }

        public override void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            checkCollidesPlayer(chica, audioManager);
            // Removal is judged on the position before this update's move.
            checkRemove();

            pos.X += speed.X;
            pos.Y += speed.Y;

            animationManager(time);

            // Depth starts at a per-color value and drops by 0.0001 on each update.
            depth -= 0.0001f;
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // Source x is frame × 9 + 1, and y is one pixel below sheetPosY.
            spriteBatch.Draw(spriteSheet, pos,
                new Rectangle(currentFrame.X * (frameSize.X + 2) + 1, sheetPosY + 1,
                              frameSize.X, frameSize.Y),
                Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, depth);
        }
    }
}
