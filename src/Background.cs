/*
 * Draws the scrolling tile background and the falling clouds of play. update loads map 1 on its
 * first call, spawns clouds on two frame counters with a fixed-seed Random, moves them and drops
 * the ones that fell off, and advances the tile scroll by one pixel. draw renders a flat color,
 * the wrapped tile map and the clouds, each behind its own flag. draw reads the map that the first
 * update loads, so update must run once before the background is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace Game
{
    
    public class Background
    {
        public Texture2D backgroundTileSheet;

        /// <summary>
        /// Holds the 16-column map, its row count and the scroll in pixels; it is filled by
        /// loadTileMap and read by draw.
        /// </summary>
        private tileBackground tileBackground;
        public string line;
        private string[] valueString;
        Vector2 drawPos = new Vector2();

        float fadeLevelBlack = 0f;//1black 0 clear

        public bool drawClouds = true;
        public bool drawBackground = true;
        public bool drawFlatColor = false;

        /// <summary>
        /// Makes the first update load map 1 and then stay false.
        /// </summary>
        bool init = true;

        List<BGElement> BGElementList = new List<BGElement>();
        /// <summary>
        /// Scratch values for a new cloud; they are copied into a fresh BGElement, so this object
        /// itself never enters the list.
        /// </summary>
        BGElement BGElementAux = new BGElement(0, 0, 0, 0, 0);
        /// <summary>
        /// The fixed seed gives the same cloud pattern on every run.
        /// </summary>
        Random rand = new Random(1);

        /// <summary>
        /// Each counter climbs to its time minus one and then resets, so the first block tries a
        /// spawn every 16th update and the second every 32nd.
        /// </summary>
        int cloudSTime = 16, cloudScont = 0;
        int cloudBTime = 32, cloudBcont = 0;
        int stage = 0;

        public Background(Texture2D backgroundTileSheet)
        {
            this.backgroundTileSheet = backgroundTileSheet;
        }

        /// <summary>
        /// Reads map&lt;id&gt;.txt from the working directory: the second token of the first line
        /// is the row count, then one line per row with at least 16 whitespace-separated ints,
        /// stored column-major as map[x][y]. A short row or a missing line throws out of int.Parse,
        /// the index or the null line.
        /// </summary>
        public void loadTileMap(int id)
        {
            // The path is relative to the working directory, not the content folder. The reader is
            // closed when the method ends, also when a bad line throws.
            string file = "map" + id + ".txt";
            using StreamReader sr = new StreamReader(file);
            line = sr.ReadLine();
            valueString = line.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            tileBackground.width = 16;
            tileBackground.height = int.Parse(valueString[1]);
            tileBackground.scroll = 0;
            tileBackground.scrollSpeed = 1;
            tileBackground.map = new int[tileBackground.width][]; //Width
            for (int x = 0; x < tileBackground.width; x++)
            {
                tileBackground.map[x] = new int[tileBackground.height];//Height
                
            }
            for (int y = 0; y < tileBackground.height; y++)
            {
                 line = sr.ReadLine();
                valueString = line.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int x = 0; x < tileBackground.width; x++)
                {
                    tileBackground.map[x][y] = int.Parse(valueString[x]);

                }
            }
        }

        public void update(Camera2d cam, Player chica, StageManager stageManager, AudioManager audioManager)
        {

            if (init)
            {
                init = false;
                loadTileMap(1);
                
            }

            //Clouds big
            if (cloudScont == cloudSTime - 1)
            {
                cloudScont = 0;
                // Five chances in six of spawning.
                if (rand.Next(0,6) != 0)
                {
                    // rand.Next(0, 1) returns 0, so the loop below runs once.
                    int ramRep = rand.Next(0, 1);
                    for (int x = 0; x <= ramRep; x++)
                    {
                        BGElementAux.typeID = 0;
                        // k in 2..18 gives x = 16k - 8, from 24 to 280.
                        BGElementAux.pos.X = rand.Next(2, 19) * 16 - 8;
                        BGElementAux.pos.Y = -32;
                        // 16k - 8 mod 32 is 8 for odd k and 24 for even k; k = 3 gives 40, which
                        // falls at 2 pixels per update, and k = 2 gives 24, which falls at 2.5.
                        if (BGElementAux.pos.X % 32 == 8) BGElementAux.speedY = 2;
                        else BGElementAux.speedY = 2.5f;
                        BGElementList.Add(new BGElement(BGElementAux.typeID, (int)BGElementAux.pos.X, (int)BGElementAux.pos.Y, 0, BGElementAux.speedY));
                    }
                }
            }
            else cloudScont++;
            
            //Clouds small
            if (cloudBcont == cloudBTime - 1)
            {
                cloudBcont = 0;
                // One chance in two; x = 32k - 16 for k in 1..9, from 16 to 272.
                if (rand.Next(0, 2) == 0)
                {
                    BGElementAux.typeID = 1;
                    BGElementAux.pos.X = rand.Next(1, 10) * 32 - 16;
                    BGElementAux.pos.Y = -64;
                    BGElementAux.speedY = 3;
                    BGElementList.Add(new BGElement(BGElementAux.typeID, (int)BGElementAux.pos.X, (int)BGElementAux.pos.Y, 0, BGElementAux.speedY));
                }
            }
            else cloudBcont++;

            for (int x = 0; x < BGElementList.Count(); x++)
            {
                BGElementList.ElementAt(x).update();
            }

            // The index moves on only when nothing is removed, so the element that shifts into
            // slot x is still checked.
            for (int x = 0; x < BGElementList.Count(); )
            {
                if (BGElementList.ElementAt(x).remove)
                    BGElementList.RemoveAt(x);
                else x++;
            }

            // scroll grows without bound; draw only uses it through % 16 and / 16.
            tileBackground.scroll += tileBackground.scrollSpeed;
        }

        
        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            drawPos.X = 0;
            drawPos.Y = 0;

            if (drawFlatColor)//Background Black
            {
                // Tile (0,0) at 24x scale covers 384 pixels square, and depth 1 puts it behind
                // everything else.
                spriteBatch.Draw(backgroundTileSheet, drawPos, new Rectangle(0 * 16, 0 * 16, 16, 16), Color.White, 0f, Vector2.Zero, 24f, SpriteEffects.None, 1f);
            }

            if (drawBackground)
            {
                //Background
                int index;
                for (int x = 0; x < 16; x++)
                {
                    drawPos.X = x * 16;
                    // Row -1 fills the gap at the top that the sub-tile offset leaves; 16 rows of
                    // 16 pixels cover the 240-pixel height.
                    for (int y = -1; y < 15; y++)
                    {
                        drawPos.Y = y * 16 + tileBackground.scroll % 16;
                        // The row wraps over the map height, so it repeats going down: with height
                        // 20 and scroll 35, scroll/16 is 2, and y = -1 reads row (20 - 1 - 2) % 20
                        // = 17. Map values are 1-based tile numbers.
                        index = tileBackground.map[x][(tileBackground.height + y - (tileBackground.scroll / 16) % tileBackground.height) % tileBackground.height] - 1;
                        // The sheet holds 8 tiles per row, starting at x 80; index 10 gives column
                        // 2, row 1, so the source is (112, 16).
                        spriteBatch.Draw(backgroundTileSheet, drawPos, new Rectangle((index % 8) * 16 + 80, (index / 8) * 16, 16, 16), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.95f);
                    }
                }
            }

            if (drawClouds)
            {
                for (int x = 0; x < BGElementList.Count(); x++)
                {
                    switch (BGElementList.ElementAt(x).typeID)
                    {
                        case 0:
                            spriteBatch.Draw(backgroundTileSheet, BGElementList.ElementAt(x).pos, new Rectangle(1, 17, 16, 32), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            break;
                        case 1:
                            spriteBatch.Draw(backgroundTileSheet, BGElementList.ElementAt(x).pos, new Rectangle(19, 1, 32, 64), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // A second copy at half alpha and depth 0.3 sorts in front of sprites
                            // with a higher depth, such as enemies at 0.45–0.6, which then show
                            // through it.
                            spriteBatch.Draw(backgroundTileSheet, BGElementList.ElementAt(x).pos, new Rectangle(19, 1, 32, 64), Color.White * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.3f);
                            break;
                    }
                }
            }
        }
    }
}
