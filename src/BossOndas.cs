using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /*
     * Enemigo Boss de la fase 2
     */
    class BossOndas : Enemy
    {
        /*
         * Variables de estado:
         * wait         Indica si el enemigo está parado
         * shootTime    Indica cada cuanto lanzará el enemigo una bala
         */
        // Tiempo de espera
        private int wait;
        // Tiempo(frames) de disparo
        private int shootTime;
        // Indica si el enemigoe está en velocidad rápida
        private Boolean speedUp = true;
        // Tiempo de espera en velocidad rápida
        private int holdSpeedCont = 0;
        // Dirección de movimiento
        private int moveDirection = 1;
        // tiempo de espera
        private int waitCont = 0;
        // duración de la espera
        private int waitTime = 64;
        // contador de disparo
        private int shootCont = 0;
        // Tipo de disparo
        private int shootType = 0;
        // Color de la bala lanzada
        private int shootColor = 0;
        // Velocidad de disparo
        private float shootSpeedX = 2.0f;
        private float shootSpeedY = 2.0f;
        // Posicion de las balas en efecto cruz
        private Boolean reverse = true;
        // Número de balas disparadas con el tipo de disparo círculo
        private int conti = 0;
        private Boolean right = true;
        private int i = 0;
        private int increment = 2;

        /*
         * Constructor
         */
        public BossOndas(float posX, float posY, int wait, int shootTime, int shootColor)
            : base(posX, posY)
        {
            // The boss starts at 1000 HP; health bands below choose the attack pattern.
            classID = 0;
            healthPoints = 1000;
            pos.X = posX;
            pos.Y = posY;
            speed.X = 0;
            speed.Y = 0.5f;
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
            // Fixed seed 0 makes the attack choices the same on every run until death reseeds it.
            rand = new System.Random(0);
        }

        /*
         * Método que comprueba si el player impacta en el enemigo, y
         * le hace perder una vida si impacta
         * Params:
         *  chica       Referencia a los datos del player
         */
        private void checkCollidesPlayer(Player chica, AudioManager audioManager)
        {
            // The hitbox is inset: a 12x12-ish player box against the boss sprite shrunk by 2 px
            // on the leading edges and 1 px on the trailing ones.
            if (chica.pos.X + 12 >= pos.X + 2 &&
                chica.pos.X + 4 <= pos.X + frameSize.X - 1 &&
                chica.pos.Y + 12 >= pos.Y + 2 &&
                chica.pos.Y + 4 <= pos.Y + frameSize.Y - 1)
            {
                chica.died();
            }
        }

        /*
         * Método que comprueba si alguna bala del player impacta en el enemigo,
         * en caso afirmativo resta la vida correspondiente al daño de la bala
         * y desecha la bala
         * Params:
         *  playerBulletList    Conjunto de balas del player
         */
        private void checkCollidesBullet(List<Bullet> playerBulletList, ScoreManager scoreManager)
        {
            // The cast assumes every entry in playerBulletList is a PlayerBullet; any other Bullet
            // type would throw an InvalidCastException.
            foreach (PlayerBullet x in playerBulletList)
            {

                // Tests only the bullet's center point (1.5, 7 offset of its 3x14 frame) against
                // the boss frame.
                if (x.pos.X + 1.5 >= pos.X &&
                    x.pos.X + 1.5 <= pos.X + frameSize.X &&
                    x.pos.Y + 7 >= pos.Y &&
                    x.pos.Y + 7 <= pos.Y + frameSize.Y)
                {
                    healthPoints -= x.damagePoints;
                    hit = true;
                    x.remove = true;
                    // Moving the bullet to Y 2000 keeps it from hitting again this frame before it
                    // is removed.
                    x.pos.Y = 2000;
                }
            }
        }

        /*
         * Gestiona la animación del enemigo en cada momento
         * Params:
         *  time    tiempo transcurrido dentro de la fase
         */
        public void animationManager(int time)
        {
        }

        /*
         * Actualiza el estado del boss
         * Params:
         *  gameTime            Información sobre el tiempo del juego
         *  chica               Referencia a los datos del player
         *  cam                 Camara
         *  playerBulletList    Balas del player
         *  enemyBulletList     Balas del enemigo
         *  ememyList           Enemigos
         *  audioManager        Manager audio
         *  scoreManager        Manager puntuaciones
        */
        public override void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, List<Bullet> enemyBulletList, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            if (dead)
                return;

            hit = false;
            
            // movimiento
            switch (moveDirection)
            {
                case 0: pos.X += 0.5f;      if (pos.X + 13 >= 208) moveDirection = 1; break; // right
                case 1: pos.Y += 0.5f;      if (pos.Y + 13 >= 192) moveDirection = 2; break; // down
                case 2: pos.X -= 0.5f;      if (pos.X + 13 <= 48) moveDirection = 3; break; // left
                case 3: pos.Y -= 0.5f;      if (pos.Y + 13 <= 48) moveDirection = 0; break; // up
            }

            checkCollidesPlayer(chica, audioManager);

            checkCollidesBullet(playerBulletList, scoreManager);
            
            if (healthPoints <= 0)
            {
                dead = true;
                remove = true;
                scoreManager.addPoints(400);
                audioManager.playSound(1, 400, 0.0f);
                // Reseeding from position and stage time varies the explosion layout from death to
                // death.
                rand = new Random((int)(pos.X + pos.Y + time)) ;
                int numExplosions = rand.Next(5, 8);
                // The loop is inclusive, so it spawns one more explosion than numExplosions: 6 to
                // 8 in total.
                for (int i = 0; i <= numExplosions; i++)
                    enemyList.Add(new EnemyExplosion1(pos.X + frameSize.X / 2 + rand.Next(0, 32) - 16, pos.Y + frameSize.Y / 2 + rand.Next(0, 32) - 16, rand.Next(0, 4) - 1, rand.Next(0, 4) - 1, rand.Next(0, 2), rand.Next(8, 17), rand.Next(0, 4)));
            }

            // Firing stops after 32000 + shootTime frames.
            if (shootCont < 32000 + shootTime)
            {
                // The pattern is chosen once every waitTime frames. Lower health shortens the
                // period: 64, then 48 below 250 HP, then 24 below 125 HP. At exactly 1000 HP no
                // branch matches, so no shot fires until the first hit.
                if ((shootCont % waitTime) == waitTime - 1)
                {
                    if (healthPoints < 125)
                    {
                        waitTime = 24;
                        shootType = 1;
                    }
                    else if (healthPoints < 250)
                    {
                        waitTime = 48;
                        shootType = 1;
                    }
                    else if (healthPoints <= 750)
                    {
                        shootType = rand.Next(0, 2);
                    }
                    else if (healthPoints < 1000)
                    {
                        shootType = 0;
                    }
                }

                // disparo tipo círculo
                if (shootType == 0)
                {
                    
                    // Setting -1 makes each ring fire once per selection rather than every frame.
                    shootType = -1;
                    // The color is either 0 or 2, never 1.
                    shootColor = rand.Next(0, 2);
                    if (shootColor == 1)
                        shootColor += 1;

                    // 180 bullets at 2-degree steps (i * pi / 90) form a full ring. cos/sin
                    // already have unit length, so the normalization leaves x and y unchanged.
                    for (int i = 0; i < 180; i += 1)
                    {
                        float x = (float)Math.Cos(i * Math.PI / 90.0);
                        float y = (float)Math.Sin(i * Math.PI / 90.0);
                        float normAux = (float)Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                        if (normAux != 0)
                        {
                            x = x / normAux;
                            y = y / normAux;
                        }

                        enemyBulletList.Add(new EnemyRegularBullet(pos.X + 8, pos.Y + 8, shootSpeedX * x, shootSpeedY * y, shootColor));
                    }
                }
                // disparo tipo cruz
                else if (shootType == 1)
                {
                    shootType = -1;

                    // Toggling reverse swaps the colors each volley. Every 15 bullets (30 degrees)
                    // alternate between colors 0 and 2, giving 12 colored sectors.
                    reverse = !reverse;
                    for (int i = 0; i < 180; i += 1)
                    {
                        float x = (float)Math.Cos(i * Math.PI / 90.0);
                        float y = (float)Math.Sin(i * Math.PI / 90.0);
                        if (reverse)
                        {
                            if ((i % (30)) < 15) shootColor = 0;
                            else shootColor = 2;
                        }
                        else
                        {
                            if ((i % (30)) < 15) shootColor = 2;
                            else shootColor = 0;
                        }

                        float normAux = (float)Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                        if (normAux != 0)
                        {
                            x = x / normAux;
                            y = y / normAux;
                        }

                        // This ring moves at a fixed 1.5 px per frame, slower than the 2.0 of the
                        // single-color ring.
                        enemyBulletList.Add(new EnemyRegularBullet(pos.X + 8, pos.Y + 8, 1.5f * x, 1.5f * y, shootColor));
                    }
                }
            }
            shootCont++;
            animationManager(time);
        }

        /*
         * Dibuja el enemigo
         * Params:
         *  gameTime        Información sobre el tiempo del juego
         *  spriteBatch     Manager de los sprites
         *  spriteSheet     Hoja de sprites
         */
        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            drawPos.X = pos.X;
            drawPos.Y = pos.Y;
            if (hit)
            {
                // The hit flash is the next row on the sheet; the +2 accounts for padding between
                // 24 px frames.
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + (currentFrame.Y + 1) * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.6f);
            }
            else
            {
                spriteBatch.Draw(spriteSheet, drawPos, new Rectangle(currentFrame.X * (frameSize.X + 2), sheetPosY + (currentFrame.Y) * (frameSize.Y + 2), frameSize.X + 2, frameSize.Y + 2), Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.6f);
            }
        }
    }
}
