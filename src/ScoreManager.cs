using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /*
     * Gestiona la puntuación del player de la partida actual y las puntuaciones en la table
     */
    public class ScoreManager
    {
        // Número de puntuaciones en la tabla
        public static int numScores = 10;
        // Conjunto de puntuaciones en la tabla
        public ScoreInfo[] highScores;
        // Posición de la posición nueva , usado cuando se añade una puntuacio nueva
        public int newScorePos;
        // Puntuación del player en la partida actual
        public int currentScore = 0;
        // Sprite para displayear la puntuación del player
        public Texture2D spriteSheet;
        public SpriteFont font;
        private Vector2 textPos = new Vector2(4, 4);
        // para la lectura de texto
        public String line;
        public string[] valueString;
        public System.IO.StreamReader sr;
        public System.IO.StreamWriter sw;

        /*
        * Constructor
        */
        public ScoreManager()
        {
            highScores = new ScoreInfo[numScores];
            loadScores();
        }

        /*
         * Inicializa la puntuación actual a 0
         */
        public void resetCurrentScore()
        {
            currentScore = 0;
        }

        /*
         * Añade una una cantidad de puntos a la puntuación actual
         * Params:
         *  points      puntos a añadir
         */
        public void addPoints(int points)
        {
            currentScore += points;
        }

        /*
         * Inserta una nueva puntuación en la tabla de puntuaciones (la puntuación de la
         * partida actual
         */
        public void insertHighScore()
        {
            newScorePos = numScores - 1;

            // The table is sorted highest first. Scan up from the bottom while the new score is
            // strictly greater, so ties stay below existing entries.
            while (newScorePos >=0 && currentScore > highScores[newScorePos].score)
            {
                newScorePos--;
            }
            
            // newScorePos ends as the insertion index. Callers must check checkNewHighScore first;
            // otherwise it equals numScores and the writes below go out of range.
            newScorePos++;
            
            // Desplaza las puntuaciones
            for (int i = numScores - 1; i > newScorePos; i--)
            {
                // Copying field by field, bottom up, drops the last entry and keeps each row's own
                // name array.
                highScores[i].name[0] = highScores[i - 1].name[0];
                highScores[i].name[1] = highScores[i - 1].name[1];
                highScores[i].name[2] = highScores[i - 1].name[2];
                highScores[i].score = highScores[i - 1].score;
            }

            // Inicializa con el formato '*** '
            highScores[newScorePos].name[0] = 0;
            highScores[newScorePos].name[1] = 255;
            highScores[newScorePos].name[2] = 255;
            highScores[newScorePos].score = currentScore;

            currentScore = 0;
        }

        /*
         * Comprueba si la puntuación actual es mayor que alguna puntuación de la tabla
         * Returns
         *  true        Si es mayor que alguna puntuación de la tabla
         *  false       Si no lo és
         */
        public Boolean checkNewHighScore()
        {
            if (currentScore > highScores[ScoreManager.numScores - 1].score)
                return true;
            else
            {
                // A score that misses the table is discarded here as a side effect.
                currentScore = 0;
                return false;
            }
        }

        // Guarda las puntuaciones de la tabla en un fichero
        public void saveScores()
        {
            // The file is rewritten from scratch in the format loadScores expects: a line of three
            // name ints followed by a line holding the score.
            sw = new StreamWriter("highScores.txt");
            
            for (int i = 0; i < numScores; i++)
            {
                for (int x = 0; x < 3; x++)
                    sw.Write(highScores[i].name[x] + " ");
                sw.WriteLine();
                sw.WriteLine(highScores[i].score);
            }

            sw.Close();
            resetCurrentScore();
        }

        // Recupera las puntuaciones de un fichero
        public void loadScores()
        {
            // The file must exist and hold numScores pairs of lines. A missing line makes line
            // null and Split throws, and a malformed number makes int.Parse throw.
            sr = new StreamReader("highScores.txt");
            // Disposed when the method ends, so a line that throws still closes the file.
            using StreamReader reader = sr;

            for (int i = 0; i < numScores; i++)
            {
                highScores[i].name = new int[3];
                // nombre
                line = sr.ReadLine();
                valueString = line.Split(new Char [] {' ', '\n'} , StringSplitOptions.RemoveEmptyEntries); //salt of line
                highScores[i].name[0] = int.Parse(valueString[0]);
                highScores[i].name[1] = int.Parse(valueString[1]);
                highScores[i].name[2] = int.Parse(valueString[2]);

                // puntuación
                line = sr.ReadLine();
                valueString = line.Split(new Char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries); //salt of line
                highScores[i].score = int.Parse(valueString[0]);
            }

            sr.Close();
        }

        // resetea la tabla
        public void resetTable()
        {
            // Restores the table by copying the template file over highScores.txt line by line,
            // then reloads it.
            sr = new StreamReader("highScoresOriginal.txt");
            sw = new StreamWriter("highScores.txt");
            while((line = sr.ReadLine())!= null){
                sw.WriteLine(line);
            }
            sr.Close();
            sw.Close();

            loadScores();
        }

        /*
         * Dibuja el manager
         * Params:
         *  gametime            Informacion del tiempo
         *  spriteBatch         Manager sprites
         */
        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, currentScore + "", textPos, Color.Black);
        }
    }
}
