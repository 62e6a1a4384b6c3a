/*
 * Holds the state shared by every bullet type: position, per-update speed, sprite-sheet framing,
 * color and lifecycle flags. The constructor sets only the position, and update and draw do
 * nothing here, so each subclass sets the rest and supplies its own movement, collision and
 * drawing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    public abstract class Bullet
    {
        public int lifetime;
        public int bulletClassID;
        public int color;
        public Vector2 pos;
        public Vector2 speed;
        public int damagePoints;
        public Point frameSize;
        public Point currentFrame;
        public Point sheetSize;
        public int sheetPosY;
        public int classID;
        public bool active = false;
        public bool dead = false;
        public int deadCont = 0;
        public bool remove = false;

        public Bullet(float posX, float posY)
        {
            pos.X = posX;
            pos.Y = posY;
        }

        public virtual void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time) { }

        public virtual void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet) { }
    }
}
