/*
 * Moves a 7x7 enemy bullet in a straight line by its speed each update and blinks it between two
 * frames. The bullet either kills the player or is absorbed by a shield of the matching color.
 * Collision and bounds are tested before the move, so both use the position drawn on the last
 * frame, and the bullet is only flagged with remove.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    public class EnemyFollowBullet: Bullet
    {
        private const int whiteColor = 2;
        private int animationCont = 0;
        private float depth = 0;

        public EnemyFollowBullet(float posX, float posY, float speedX, float speedY, int color): base(posX, posY)
        {
            classID = (int)Classes.EnemyFollowBulletClass;
            pos.X = posX;
            pos.Y = posY;
            this.speed.X = speedX;
            this.speed.Y = speedY;
            this.color = color;
            frameSize.X = 7;
            frameSize.Y = 7;
            currentFrame.X = 0;
            currentFrame.Y = 0;
            sheetSize.X = 0;
            sheetSize.Y = 0;
            // Colors 0 to 2 pick sprite-sheet rows spaced by the frame plus 2 pixels of gap, each
            // with a slightly different layer depth; any other color keeps row 0 and depth 0.
            switch (color)
            {
                case 0:
                    sheetPosY = 0;
                    depth = 0.652f;
                    break;
                case 1:
                    sheetPosY = 1*(frameSize.Y+2);  //1*9
                    depth = 0.651f;
                    break;
                case 2:
                    sheetPosY = 2*(frameSize.Y+2);  //2*9
                    depth = 0.65f;
                    break;
            }
        }

        private void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // Coarse test of the 16x16 player box against bullet pixels 2 to 6. Inside it, a
            // non-white bullet whose color matches an open shield is absorbed and sets
            // chica.absorbed. A bullet kills her only if it also overlaps her inner box, pixels 4
            // to 12.
            if (chica.pos.X + 16 >= pos.X + 2 && chica.pos.X + 0 <= pos.X + frameSize.X-1 && chica.pos.Y + 16 >= pos.Y + 2 && chica.pos.Y + 0 <= pos.Y + frameSize.Y-1)
            {
                //Absorb color handle
                if (color != whiteColor && chica.absorb && color == chica.absorbColor)
                {
                    remove = true;
                    chica.absorbed = true;
                }
                else if (chica.pos.X + 12 >= pos.X + 2 && chica.pos.X + 4 <= pos.X + frameSize.X - 2 && chica.pos.Y + 12 >= pos.Y + 2 && chica.pos.Y + 4 <= pos.Y + frameSize.Y - 2) //Collides with center of player-hitbox
                {
                    remove = true;
                    chica.died();
                }
            }
        }

        public void animationManager(int time)
        {
            // Two frames for six ticks each: time 7 gives 7 % 12 = 7, so frame 1.
            if (time % 12 < 6)
                currentFrame.X = 0;
            else currentFrame.X = 1;
        }

        private void checkRemove()
        {
            if (pos.X < -8 || pos.X > 320 ||
                pos.Y < -10 || pos.Y > 240)
            {
                remove = true;
            }
        }

        public override void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, 
            ScoreManager scoreManager, int time)
        {
            checkCollidesPlayer(chica, audioManager);
            checkRemove();
            pos.X += speed.X;
            pos.Y += speed.Y;
            animationManager(time);
            // The layer depth drops by 0.0001 each update, so a bullet that has lived longer has a
            // smaller depth than a newer one of the same color.
            depth -= 0.0001f;
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // Source x is frame * 9 + 1 and y is row + 1, skipping a 1-pixel border around each
            // 7x7 cell.
            spriteBatch.Draw(spriteSheet, pos, new Rectangle(currentFrame.X * (frameSize.X+2) + 1, sheetPosY + 1, frameSize.X, frameSize.Y), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, depth);
        }
    }
}
