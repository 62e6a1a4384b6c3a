/*
 * Keeps separate lists of player and enemy bullets and runs them each frame. Update lets every
 * bullet move and check hits, then sweeps out those that set remove. Draw gives each bullet the
 * sprite sheet of its own side. Bullets only flag themselves, and this class does the actual
 * removal.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    public class BulletManager
    {
        //this bullets need a sprite that have to be takes from diferents textures
        Texture2D playerBulletSheet;
        Texture2D enemyBulletSheet;
        
        /// <summary>
        /// Public lists; this class adds only to playerBulletList, through addPlayerBullet.
        /// </summary>
        public List<Bullet> playerBulletList = new List<Bullet>();
        public List<Bullet> enemyBulletList = new List<Bullet>();

        public bool active=true;
        private int contAux;
        SpriteEffects effect = SpriteEffects.None;
        public BulletManager(Texture2D playerBulletSheet, Texture2D enemyBulletSheet)
        {
            this.playerBulletSheet = playerBulletSheet;
            this.enemyBulletSheet = enemyBulletSheet;
        }
        public void addPlayerBullet(float posX, float posY, float angle, float speedX, float speedY)
        {
            playerBulletList.Add(new PlayerBullet(posX, posY, angle, speedX, speedY));
        }
        public void resetState()
        {
            playerBulletList.Clear();
            enemyBulletList.Clear();
        }
        public void update(GameTime gameTime, Player chica, List<Enemy> enemyList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            // Every bullet is updated before any is removed, so a bullet flagged during this pass
            // stays in the list until the sweep below.
            for (int i = 0; i < playerBulletList.Count; i++)
            {
                playerBulletList.ElementAt(i).update(gameTime, chica, enemyList, audioManager, scoreManager, time);
            }
            // i advances only when nothing is removed, because RemoveAt shifts the next bullet
            // into slot i. With flags [true, true, false], both first entries go and one bullet is
            // left.
            for (int i = 0; i < playerBulletList.Count; )
            {
                if (playerBulletList.ElementAt(i).remove) playerBulletList.RemoveAt(i);
                else i++;
            }
            for (int i = 0; i < enemyBulletList.Count; i++)
            {
                enemyBulletList.ElementAt(i).update(gameTime, chica, enemyList, audioManager, scoreManager, time);
            }
            for (int i = 0; i < enemyBulletList.Count; )
            {
                if (enemyBulletList.ElementAt(i).remove) enemyBulletList.RemoveAt(i);
                else i++;
            }
        }
        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < playerBulletList.Count; i++)
            {
                playerBulletList.ElementAt(i).draw(gameTime, spriteBatch, playerBulletSheet);
            }
            for (int i = 0; i < enemyBulletList.Count; i++)
            {
                enemyBulletList.ElementAt(i).draw(gameTime, spriteBatch, enemyBulletSheet);
            }
        }
    }
}
