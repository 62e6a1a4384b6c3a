/*
 * An enemy bullet that moves at a fixed speed and bounces inside an area 256 wide and 240 high.
 * Each update first tests the player against the bullet's previous position, then moves, reflects
 * and animates it. Its color picks both the sprite row and the starting depth.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Game
{
    public class EnemyBoingBullet:Bullet
    {
        
        private int animationCont=0;
        private float depth=0.0f;
        public EnemyBoingBullet(float posX, float posY, float speedX, float speedY, int color) : base(posX, posY)
        {
            classID = 0;
            //bullet position on screen
            pos.X = posX;
            pos.Y = posY;
            //admin values of speed
            speed.X = speedX;
            speed.Y = speedY;
            //bullet color
            this.color = color;
            //bullet size
            frameSize.X = 7;
            frameSize.Y = 7;
            //admin values of frames of the anim
            currentFrame.X = 0;
            currentFrame.Y = 0;
            //admin variable of the sprite Sheet size
            sheetSize.X = 0;
            sheetSize.Y = 0;
            // Colors 0 to 2 map to sheet rows 0, 9 and 18; any other color leaves depth at 0.0 and
            // does not set sheetPosY here.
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
        //colides whit the player checking if the player absort or die
        private void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {

            // Coarse test of the player's 16x16 box against the bullet inset by 2 pixels;
            // absorbing is judged on this box, and dying on the tighter one below. Color 2 is
            // never absorbed.
            if ((chica.pos.X + 16) >= (pos.X+2) && (chica.pos.X) <= (pos.X + frameSize.X - 1) &&
                (chica.pos.Y + 16) >= (pos.Y+2) && (chica.pos.Y) <= (pos.Y + frameSize.Y - 1))
            {
                if (color!=2 && chica.absorb && color == chica.absorbColor)
                {
                    remove = true;
                    chica.absorbed = true;
                }
                else if ((chica.pos.X + 12) >= (pos.X+2) && (chica.pos.X+4) <= (pos.X + frameSize.X - 2) &&
                        (chica.pos.Y + 12) >= (pos.Y+2) && (chica.pos.Y+4) <= (pos.Y + frameSize.Y - 2))
                {
                    // Reached only when the player's box, shrunk by 4 pixels per side, meets the
                    // bullet. A bullet at x 100 spans 102 to 105, and a player at x 90 spans 94 to
                    // 102, so they touch.
                    remove = true;
                    chica.died();
                }
            }
        }
        //here goes all the animation state machine
        public void animationManager(int time)
        {
            // Switches frame every 6 ticks: time 17 gives 5, so frame 0, and time 18 gives 6, so
            // frame 1.
            if (time % 12 < 6) currentFrame.X = 0;
            else currentFrame.X = 1;
        }

        private void checkRemove()
        {
            if (pos.X < -8 || pos.X > 320 || pos.Y < -10 || pos.Y > 240)
            {
                remove = true;
            }
        }
        public override void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {

            checkCollidesPlayer(chica, audioManager);

            pos.X += speed.X;
            pos.Y += speed.Y;

            if (pos.X <= 0 || pos.X + frameSize.X >= 256) speed.X = -speed.X;
            if (pos.Y <= 0 || pos.Y + frameSize.Y >= 240) speed.Y = -speed.Y;

            animationManager(time);
            // Start depths are 0.001 apart per color, so after 10 updates a color-0 bullet reaches
            // the depth a new color-1 bullet starts at.
            depth -= 0.0001f;
        }
        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            // Frames are 7x7 with a 1-pixel border: frame 0 is read at x 1, frame 1 at x 10, and
            // rows at sheetPosY + 1.
            spriteBatch.Draw(spriteSheet, pos, new Rectangle(currentFrame.X * (frameSize.X + 2) + 1, sheetPosY + 1, frameSize.X, frameSize.Y),
                Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, depth);
        }
    }
}
