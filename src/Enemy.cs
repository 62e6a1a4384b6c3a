/*
 * Holds the state shared by every enemy type: position, speed, health, sprite-sheet framing, a
 * draw position, a random source and lifecycle flags such as inScreen, hit, dead and remove. The
 * constructor sets only the position, and update and draw are empty, so subclasses set the rest.
 * The constructor does not create rand, so a subclass must assign it before use. update passes
 * each enemy the player, camera, both bullet lists, the enemy list, audio, score and a time
 * counter.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    public abstract class Enemy
    {
        public int lifetime = 0;
        public int bulletClassID;
        public int color;
        public Vector2 pos;
        public Vector2 speed;
        public int healthPoints;
        public bool active = false;
        public bool inScreen = false;
        public bool dead = false;
        public int deadCont = 0;
        public bool hit;
        public bool remove = false;
        public Point frameSize;
        public Point currentFrame;
        public Point sheetSize;
        public int sheetPosY;
        public int sheetPosX;
        public Vector2 drawPos = new Vector2(0, 0);
        public Random rand;
        public int classID;

        public Enemy(float posX, float posY)
        {
            pos.X = posX;
            pos.Y = posY;
        }

        public virtual void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, 
            List<Bullet> enemyBulletList, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time) { }

        public virtual void draw(GameTime gameTime, SpriteBatch spriteBatch, Texture2D spriteSheet) { }
    }
}
