using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    // Gestiona el estado de las fases
    public class StageManager
    {
        // usado para cargar desde texto
        public SpriteFont font;
        public String line;
        public string[] valueString;
        public System.IO.StreamReader sr;
        // Id de la fase actual
        public int currentStageID = 0;

        private Texture2D stageSign;
        private Vector2 textPos = new Vector2(2, -8);

        private bool initAux = true;

        // Tiempo dentro de la fase y tiempo máimo de la fase
        public int time = 0;
        public int stageLength = 0;
        int timeMin = 0;
        private Boolean showSign = false;
        private int timeToSign = 0;
        private int signCount = 0;
        private int signTime = 100;
        private Vector2 signPos = new Vector2(0f, 0f);
        private int fadeValue = 0;

        public StageManager(Texture2D stageSign)
        {
            this.stageSign = stageSign;
        }

        // Reinicia el estado de la fase
        public void resetState()
        {
            initAux = true;
            time = 0;
            stageLength = 0;
            timeMin = 0;
            showSign = false;
            timeToSign = 0;
            signCount = 0;
            fadeValue = 0;
        }

        // Actualiza el estado de la fase y efectúa acciones en consecuencia
        public void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> enemyBulletList, EnemyManager enemyManager, AudioManager audioManager, ScoreManager scoreManager)
        {
            // The first update after construction or resetState always restarts at stage 0.
            if (initAux)
            {
                currentStageID = 0;
                initAux = false;
                time = timeMin = 0;
                // 15000 * 60 = 900000 frames per stage.
                stageLength = 15000 * 60;
            }

            // si se llega al final de la fase, reiniciar el tiempo y subir una fase
            // además de añadir las ponuaciones conseguidad
            if (time == stageLength)
            {
                time = 0;
                currentStageID = currentStageID + 1;
                scoreManager.addPoints(currentStageID * 10000);
                
            }
            else
                time = time + 1;

            // animacion con el número de fase
            if (showSign)
            {
                signCount = signCount + 1;
                // Fades in by 5 per frame for the first 19 frames and out over the last 20. With
                // signTime 100 that peaks near 95 before returning to 0.
                if (signCount < 20)
                    fadeValue += 5;
                if (signCount > signTime - 20)
                    fadeValue -= 5;
                if (signCount == signTime)
                {
                    showSign = false;
                    fadeValue = 0;
                }
            }

            // animacion con el número de fase
            if (timeToSign > -1)
            {
                if (timeToSign == 0)
                    showSign = true;
                timeToSign = timeToSign - 1;
            }
        }

        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // El cartel y el número de fase (la fase 0 se muestra como 1) con el mismo fundido
            if (showSign)
            {
                spriteBatch.Draw(stageSign, signPos, null, Color.White * (fadeValue / 100f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.01f);
                spriteBatch.DrawString(font, (currentStageID + 1) + "", signPos + textPos, Color.Black * (fadeValue / 100f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
        }
    }
}
