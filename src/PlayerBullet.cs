using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game
{
    /*
     * Clase que especifica una bala del player
     */
    public class PlayerBullet : Bullet
    {
        //velocidad, ángulo de giro y posiciones de dibujado
        private float angle;
        private Vector2 center;
        private Vector2 drawPos;

        // Frecuencia conimuación

        private int animationCont = 0;
    
        // Frame de la explosión
        private int explosionFrame = 0;

        // profundidad del bullet a la hora de mostrarse por pantalla
        private float depth = 0.55f;
        public Boolean hit = false;

        //duración de la explosión
        private int explosionCont = 0;

        private int explosionTime = 8;

        public PlayerBullet(float posX, float posY, float angle, float speedX, float speedY)
            : base(posX, posY)
        {
            classID = 0;
            damagePoints = 1;
            pos.X = posX;
            pos.Y = posY;
            this.angle = angle;
            speed.X = speedX;
            speed.Y = speedY;
            frameSize.X = 3;
            frameSize.Y = 14;
            currentFrame.X = 0;
            currentFrame.Y = 0;
            sheetSize.X = 0;
            sheetSize.Y = 0;
        }

        /*
         * Comprueba si ha rebasado ciertos limites y en caso afirmativo
         * elimina la bala
         */
        private void checkRemove()
        {
            // Bounds are wider than the view. pos.Y may reach -10 so a 14 px bullet leaves the top
            // fully before it is removed.
            if (pos.X < 0 || pos.X > 320 || pos.Y < -10 || pos.Y > 240)
            {
                remove = true;
            }
        }

        /*
         * Actualiza la posición
         * Params:
         *  gameTime            Información del tiempo
         *  chica               Referencia a los datos del player
         *  enemyList           Conjunto de enemigos
         *  audioManager        Manager audio
         *  scoreManager        Manager puntuaciones
         *  time                Tiempo de la fase
        */
        public override void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            checkRemove();

            if (hit)
            {
                // On the impact frame the bullet moves one last step, then stays still for the
                // explosion.
                if (explosionCont == 0)
                {
                    pos.X += speed.X;
                    pos.Y += speed.Y;
                }
                // The explosion shows frame 0 for counts 0 to 3, frame 1 for 4 to 5, and frame 2
                // until it ends at count 8.
                if (explosionCont == 4)
                    explosionFrame++;
                if (explosionCont == 6)
                    explosionFrame++;
                
                if (explosionCont == explosionTime)
                {
                    pos.Y = 2000;
                    remove = true;
                }
                else
                    explosionCont++;
            }
            else 
            {
                pos.X += speed.X;
                pos.Y += speed.Y;
                // Each frame lowers the depth slightly so newer bullets sort differently from
                // older ones. Very long-lived bullets would drift toward zero.
                depth = depth - 0.0001f;
            }
        }

        /*
         * Draws the bullet
         * Params:
         *  gameTime        Gametime instance
         *  spriteBatch     Sprite batch instance
         *  spriteSheet     Sprite sheet
         */
        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            if (hit)
            {
                center.X = 5.5f;
                center.Y = 5.5f;
                drawPos.X = pos.X + 1.5f;
                drawPos.Y = pos.Y + 7;

                // Explosion frames are 11 px wide, 13 px apart starting at x = 5, drawn centered
                // at the bullet's middle.
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(5 + 13 * explosionFrame, 0, 11, 11), Color.White, 0.0f, center, 1, SpriteEffects.None, 0.4f);
            }
            else
            {
                center.X = 1.5f;
                center.Y = 7;
                drawPos.X = pos.X + 1.5f;
                drawPos.Y = pos.Y + 7;
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X), sheetPosY + (currentFrame.Y) * (frameSize.Y), frameSize.X, frameSize.Y), Color.White, angle, center, 1, SpriteEffects.None, depth);
            }
        }
    }
}
