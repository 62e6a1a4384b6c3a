/*
 * An enemy bullet that flies straight at a constant speed in one of three colors, each with its
 * own sprite row and starting depth. Each update tests the player first, then the screen bounds,
 * then moves, animates and moves its depth forward. A player absorbing the matching color, 0 or 1,
 * takes it in; otherwise a tighter box kills the player.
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
    public class EnemySquareBullet : Bullet
    {
        //Animation
        int animationCont = 0;
        /// <summary>
        /// It starts at 0.652, 0.651 or 0.650 by color and drops 0.0001 per update, so older
        /// bullets sort in front: after 100 updates, 0.652 becomes 0.642.
        /// </summary>
        float depth = 0;

        public EnemySquareBullet(float posX, float posY, float speedX, float speedY, int color) : base(posX, posY)
        {
            classID = 0;//Enemy Class Identification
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
            switch (color)
            {
                case 0:
                    sheetPosY = 45;
                    depth = 0.652f;
                    break;
                case 1:
                    sheetPosY = 54;
                    depth = 0.651f;
                    break;
                case 2:
                    sheetPosY = 63;
                    depth = 0.650f;
                    break;
            }
        }

        private void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // This outer test uses the player's full 16x16 box, which is wider than the lethal box
            // below, so absorption reaches a little further than a kill does.
            if (chica.pos.X + 16 >= pos.X + 2 && chica.pos.X + 0 <= pos.X + frameSize.X - 1 && chica.pos.Y + 16 >= pos.Y + 2 && chica.pos.Y + 0 <= pos.Y + frameSize.Y - 1)
            {
                // Color 2 can never be absorbed.
                if (color != 2 && chica.absorb && color == chica.absorbColor)
                {
                    remove = true;
                    chica.absorbed = true;
                    // The sound id is 6 for color 0 and 7 for color 1.
                    audioManager.playSound(6 + color, 600, 0.0f);   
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
            // The frame alternates every 8 updates of the shared time.
            if (time % 16 < 8) currentFrame.X = 0;
            else currentFrame.X = 1;
        }

        private void checkRemove()
        {
            // This runs before the move, so a bullet that leaves the bounds in this update is
            // removed in the next.
            if (pos.X < -8 || pos.X > 320 || pos.Y < -10 || pos.Y > 240)
            {
                remove = true;
            }
        }

        public override void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
          
            //Funciones
            checkCollidesPlayer(chica, audioManager);
            checkRemove();

            //Movement
            pos.X += speed.X;
            pos.Y += speed.Y;

            //Animation
            animationManager(time);

            depth -= 0.0001f;


        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // Frames are 9 pixels apart with a 1-pixel border, so frame 1 reads from x 10.
            spriteBatch.Draw(spriteSheet, pos, new Rectangle(currentFrame.X * (frameSize.X + 2) + 1, sheetPosY + 1, frameSize.X, frameSize.Y), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, depth);
        }
    }
}
