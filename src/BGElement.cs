/*
 * A falling background element that holds a sprite type and a position. Each update moves it down
 * by speedY and flags it for removal once pos.Y passes 240; speedX is stored but not read here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    public class BGElement
    {
        public bool remove = false;
        public int typeID;
        public Vector2 pos = new Vector2();
        public int speedX;
        public float speedY;

        public BGElement(int typeID, int x, int y, int speedX, float speedY)
        {
            this.typeID = typeID;
            pos.X = x;
            pos.Y = y;
            this.speedX = speedX;
            this.speedY = speedY;
        }


        public void update()
        {
            pos.Y += speedY;

            if (pos.Y > 240) remove = true;
        
        }
    }
}
