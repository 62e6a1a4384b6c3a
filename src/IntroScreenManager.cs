using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /*
     * Maneja la pantalla de intro del juego
     */
    public class IntroScreenManager
    {
        // Pantalla de intro y pantalla negra
        private Texture2D introScreen;
        private Texture2D blackBackGround;

        // Posicion de la pantalla negra
        private Vector2 BackgroundPos;

        // Flag indica el inicio de la pantalla
        private Boolean init = true;
        // Contador del inicio de la pantalla
        private int initCont = 0;
        // duración del inicio (pantalla negra)
        private int initTime = 64;

        // flag indicando la espera entre pantallas y continuación
        private Boolean waitScreen = false;
        // duración de la espera entre pantallas
        private int waitScreenTime = 32;
        // contador de tiempo pantalla de espera
        private int waitScreenCont = 0;

        // duración del intro
        private int introTime = 192;
        // contador del tiempo del intro
        private int introCont = 0;
        // id de la pantalla actual
        private int currentIntroId = 0;
        // número de pantallas del intro
        private int numScreens = 2;

        // Indica si el intro está haciendo un fadeIn (todo oscuro al inicio, poco a poco sale la imagen)
        private Boolean fadeIn = true;
        // Indica si el intro está haciendo un fadeOut (visible al inicio, poco a poco se hace negro)
        private Boolean fadeOut = false;
        // Duración del fadeIn o fadeOut
        private int fadeTime = 48;
        // Contador del fadeIn o fadeOut
        private int fadeCont = 0;
        // Valor usado para calcular la opacidad del fade
        private float fadeValue = 0;

        // Auxiliar
        private Vector2 drawPos = new Vector2(0, 0);

        // Constructor
        public IntroScreenManager(Texture2D introScreen, Texture2D blackBackGround)
        {
            this.introScreen = introScreen;
            this.blackBackGround = blackBackGround;
        }

        /*
         * Actualiza el estado del intro
         * Params:
         *  gameTime            Información acerca del tiempo transcurrido dentro del juego.
        */
        public State update(GameTime gameTime, AudioManager audioManager)
        {
            if (init)
            {
                // A black screen holds for initTime + 1 frames before the first fade starts.
                if (initCont == initTime)
                    init = false;
                else
                    initCont = initCont + 1;
            }
            else if (waitScreen)
            {
                // After the last screen's fade-out and pause, control passes to the main menu.
                // Otherwise the next screen fades in.
                if (waitScreenCont == waitScreenTime)
                {
                    waitScreenCont = 0;
                    waitScreen = false;
                    if (currentIntroId == numScreens - 1)
                        return State.mainMenu;
                    fadeIn = true;
                    currentIntroId = currentIntroId + 1;
                }
                else
                {
                    waitScreenCont += 1;
                }
            }
            else if (fadeIn)
            {
                // Alpha is computed before the counter moves, so it goes 0, 1/48, ..., 1 over 49
                // frames.
                fadeValue = 1.0f / fadeTime * fadeCont;

                if (fadeCont == fadeTime)
                {
                    fadeCont = 0;
                    fadeIn = false;
                }
                else
                {
                    fadeCont += 1;
                }
            }
            else if (fadeOut)
            {
                // The fade-out mirrors the fade-in, from 1 down to 0.
                fadeValue = 1.0f - 1.0f / fadeTime * fadeCont;

                if (fadeCont == fadeTime)
                {
                    fadeCont = 0;
                    fadeOut = false;
                    waitScreen = true;
                }
                else
                {
                    fadeCont += 1;
                }
            }
            else
            {
                // A fully visible screen is held for introTime (192) frames before fading out.
                fadeValue = 1.0f;
                if (introCont == introTime)
                {
                    introCont = 0;
                    fadeOut = true;
                }
                else
                {
                    introCont += 1;
                }
            }
            
            return State.intro; 
        }

        /*
         * Dibuja la pantalla de intro
         * Params:
         *  gameTime            Información del tiempo
         *  spriteBatch         Manager de los sprites
        */
        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Dibuja el fondo negro
            if (init || fadeIn || fadeOut || waitScreen)
            {
                // An 11x10 grid of 16 px tiles drawn at 2x (32 px) covers 352x320, starting at y =
                // -32, so it fully covers the 256x240 view.
                for (int i = 0; i < 11; i++)
                {
                    for (int j = -1; j < 10; j++)
                    {
                        BackgroundPos.X = i * 32;
                        BackgroundPos.Y = j * 32;

                        spriteBatch.Draw(blackBackGround, BackgroundPos, new Rectangle(0, 0, 16, 16), Color.White, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.1f);
                    }
                }
            }

            // Si no se está en el inicio, dibujar la imagen de intro
            if (!init)
            {
                // Intro screens sit side by side on one texture, 256x240 each, chosen by
                // currentIntroId.
                spriteBatch.Draw(introScreen, drawPos,
                                  new Rectangle(currentIntroId * 256, 0, 256, 240),
                                  Color.White * fadeValue, 0.0f, Vector2.Zero 
                                  , 1, SpriteEffects.None, 0.0f);
            }


            
        }
    }
}
