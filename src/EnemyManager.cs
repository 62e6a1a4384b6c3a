/*
 * Owns the list of live enemies and the shared sprite sheet, and scripts what spawns in each
 * stage. Every update first lets each enemy update itself, which can append new enemies such as
 * death explosions, then drops every enemy flagged for removal. Only then does it run the spawn
 * script chosen by stage, using the frame counter time. Stage 0 spawns random walls of bullets and
 * enemies, stage 1 follows a fixed timeline, and stages 2 to 5 each spawn one boss. draw renders
 * all enemies with the one sheet.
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

namespace Game
{
    public class EnemyManager
    {
        public Texture2D spriteSheet;
        /// <summary>
        /// Handed to every enemy's update, which appends explosions to it while the list is being
        /// walked.
        /// </summary>
        public List<Enemy> enemyList;
        Vector2 pos;
        /// <summary>
        /// Unseeded generator that picks stage 0's random sides and colors.
        /// </summary>
        Random rand = new Random();
        int aux = 0;

        /// <summary>
        /// Selects the spawn script; the default -1 matches no case, so nothing spawns until it is
        /// set.
        /// </summary>
        public int stage = -1;

        public EnemyManager(Texture2D spriteSheet)
        {
            this.spriteSheet = spriteSheet;
            enemyList = new List<Enemy>();
        }

        /// <summary>
        /// Clears only the enemies; stage and the bullet lists are left as they are.
        /// </summary>
        public void resetState()
        {
            enemyList.Clear();
        }

        public void update(GameTime gameTime, Player chica, Camera2d cam, List<Bullet> playerBulletList, List<Bullet> enemyBulletList, AudioManager audioManager, ScoreManager scoreManager, int time)
        {
            // Count is re-read on every pass, so enemies appended during this loop, such as
            // explosions from an enemy that just died, also get their first update in the same
            // frame.
            for (int i = 0; i < enemyList.Count; i++)
            {
                enemyList.ElementAt(i).update(gameTime, chica, cam, playerBulletList, enemyBulletList, enemyList, audioManager, scoreManager, time);
            }

            // i advances only when nothing is removed, because RemoveAt shifts the next enemy into
            // slot i and advancing would skip it for this frame.
            for (int i = 0; i < enemyList.Count; )
            {
                if (enemyList.ElementAt(i).remove)
                    enemyList.RemoveAt(i);
                else
                    i++;
            }

            // Spawning runs after removal, so enemies created here get their first update on the
            // next call.
            switch (stage)
            {
                case 0:
                    // Every 64 ticks a wall of 16 bullets (i = 0, 16, ..., 240) enters from a
                    // random side at 1.5 px per update, all in one random color 0 or 1. Example:
                    // aux 2 lines them up along y 240 at x 0..240, moving up.
                    if (time % 64 == 0) 
                    {
                        int aux = rand.Next(0, 4);
                        int color = rand.Next(0, 2);
                        if (aux == 0)
                        {
                            for (int i = 0; i < 256; i += 16)
                                enemyBulletList.Add(new EnemyRegularBullet(i, 0f, 0f, 1.5f, color));
                            
                        }
                        else if (aux == 1)
                        {
                            for (int i = 0; i < 256; i += 16)
                                enemyBulletList.Add(new EnemyRegularBullet(0f, i, 1.5f, 0f, color));
                           
                        }
                        else if (aux == 2)
                        {
                            for (int i = 0; i < 256; i += 16)
                                enemyBulletList.Add(new EnemyRegularBullet(i, 240f, 0f, -1.5f, color));
                        }
                        else if (aux == 3) {
                            for (int i = 0; i < 256; i += 16)
                                enemyBulletList.Add(new EnemyRegularBullet(256f, i, -1.5f, 0f, color));
                        }
                    }
                    
                    // Thirty-two ticks after each bullet wall, a wall of 16 basic enemies enters
                    // from an independently drawn side, so enemy and bullet walls can come from
                    // different sides.
                    if (time % 64 == 32)
                    {
                        int aux = rand.Next(0, 4);
                        
                        if (aux == 0) {
                            for (int i = 0; i < 256; i += 16)
                                enemyList.Add(new Enemy1(i, -8, 0f, 1.5f));
                        }
                        else if (aux == 1) {
                            for (int i = 0; i < 256; i += 16)
                                enemyList.Add(new Enemy1(-8, i, 1.5f, 0f));
                        }
                        else if (aux == 2) {
                            for (int i = 0; i < 256; i += 16)
                                enemyList.Add(new Enemy1(i, 240f, 0f, -1.5f));
                        }
                        else if (aux == 3) {
                            for (int i = 0; i < 256; i += 16)
                                enemyList.Add(new Enemy1(256, i, -1.5f, 0f));
                        }
                    }
                    break;
                case 1:
                    // Stage 1 is a fixed timeline, and each block fires only on the update whose
                    // time equals its value. Enemy2 arguments are position, velocity, shot
                    // direction, shot wait, then two colors and their run lengths. Here one enemy
                    // enters above the top edge at x 8, drifts down 0.5 px per update and fires
                    // rightward every second update, all shots color 0.
                    if (time == 0)
                    { 
                        enemyList.Add(new Enemy2(8, -16, 0, .5f, 2.5f, 0f, 1, 0, 0, 32, 32));
                    }

                    if (time == 128)
                    {
                        // Mirror of the first: this one enters at x 232 and fires leftward, all
                        // shots color 1.
                        enemyList.Add(new Enemy2(232, -16, 0, .5f, -2.5f, 0f, 1, 1, 1, 32, 32));
                    }

                    if (time == 256)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 0, 0, 32, 32));
                    }

                    if (time == 384)
                    {
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 1, 1, 32, 32));
                    }
                    // A row of five basic enemies 32 px apart enters from the left, moving
                    // diagonally at (1, 0.5). Those starting left of x -16 are not removed while
                    // approaching, because removal is armed only after they first enter the play
                    // area.
                    if (time == 384)
                    {
                        enemyList.Add(new Enemy1(-8f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-40f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-72f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-104f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-136f, 16f, 1f, 0.5f));
                    }

                    if (time == 640)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 0, 0, 32, 32));
                    }
                    
                    // At 640, four rows alternate direction at y 16, 32, 48 and 64. The right-hand
                    // rows start at x 248 and beyond, and move left at 1 px per update.
                    if (time == 640)
                    {
                        enemyList.Add(new Enemy1(248f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(280f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(312f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(344f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(376f, 16f, -1f, 0.5f));
                    }
                    
                    if (time == 640)
                    {
                        enemyList.Add(new Enemy1(-8f, 32f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-40f, 32f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-72f, 32f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-104f, 32f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-136f, 32f, 1f, 0.5f));
                    }

                    if (time == 640)
                    {
                        enemyList.Add(new Enemy1(248f, 48f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(280f, 48f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(312f, 48f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(344f, 48f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(376f, 48f, -1f, 0.5f));
                    }

                    if (time == 640)
                    {
                        enemyList.Add(new Enemy1(-8f, 64f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-40f, 64f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-72f, 64f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-104f, 64f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-136f, 64f, 1f, 0.5f));
                    }

                    if (time == 768)
                    {
                        // From here on some Enemy2s mix colors, for example runs of 16 shots of
                        // color 0 followed by 16 of color 2.
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 0, 2, 16, 16));
                    }
                    if (time == 896)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 2, 1, 16, 16));
                    }
                    if (time == 1024)
                    {
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 0, 2, 16, 16));
                    }
                    if (time == 1024)
                    {
                        enemyList.Add(new Enemy1(-8f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-40f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-72f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-104f, 16f, 1f, 0.5f));
                        enemyList.Add(new Enemy1(-136f, 16f, 1f, 0.5f));
                    }
                    if (time == 1152)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 2, 1, 16, 16));
                    }
                    if (time == 1152)
                    {
                        enemyList.Add(new Enemy1(248f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(280f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(312f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(344f, 16f, -1f, 0.5f));
                        enemyList.Add(new Enemy1(376f, 16f, -1f, 0.5f));
                    }
                    if (time == 1280)
                    {
                        // Long runs: 128 shots of color 0 then 256 of color 2. At one shot every
                        // second update, that is 256 updates before the first switch.
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 0, 2, 128, 256));
                    }
                    if (time == 1376)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 1, 2, 128, 256));
                    }
                    if (time == 1472)
                    {
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 0, 2, 128, 256));
                    }
                    if (time == 1568)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 1, 2, 128, 256));
                    }
                    if (time == 1696)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 2, 2, 32, 32));
                    }
                    if (time == 1824)
                    {
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 2, 2, 32, 32));
                    }
                    if (time == 1952)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 2, 2, 32, 32));
                    }
                    if (time == 2000)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 0, 0, 32, 32));
                    }

                    if (time == 2024)
                    {
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 0, 0, 32, 32));
                    }
                    if (time == 2128)
                    {
                        enemyList.Add(new Enemy2(8, -16, .0f, .5f, 2.5f, 0f, 1, 0, 0, 32, 32));
                    }
                    if (time == 2256)
                    {
                        // A column of six Enemy2 at x 232, spaced 16 px apart from y -16 up to
                        // -96, descends together firing leftward. The lowest fires only color 2,
                        // and the others alternate 16 shots of color 1 with 16 of color 2.
                        enemyList.Add(new Enemy2(232, -16, .0f, .5f, -2.5f, 0f, 1, 2, 2, 16, 16));
                        enemyList.Add(new Enemy2(232, -32, .0f, .5f, -2.5f, 0f, 1, 1, 2, 16, 16));
                        enemyList.Add(new Enemy2(232, -48, .0f, .5f, -2.5f, 0f, 1, 1, 2, 16, 16));
                        enemyList.Add(new Enemy2(232, -64, .0f, .5f, -2.5f, 0f, 1, 1, 2, 16, 16));
                        enemyList.Add(new Enemy2(232, -80, .0f, .5f, -2.5f, 0f, 1, 1, 2, 16, 16));
                        enemyList.Add(new Enemy2(232, -96, .0f, .5f, -2.5f, 0f, 1, 1, 2, 16, 16));
                    }
                    break;
                case 2:
                    if (time == 0) 
                    {
                        // Stages 2 to 5 each add a single boss on the update where time is 0, and
                        // nothing else.
                        enemyList.Add(new BossAceleracion(112, 32, 32, 128, 0));
                    }
                    break;
                case 3:
                    if (time == 0)
                    {
                        enemyList.Add(new BossOndas(120, 32, 32, 128, 0));
                    }
                    break;
                case 4:
                    if (time == 0)
                    {
                        enemyList.Add(new BossBoing(120, 112, 32, 128, 0));
                    }
                    break;
                case 5:
                    if (time == 0)
                    {
                        enemyList.Add(new BossLaser(120, 112, 32, 128, 0));
                    }
                    break;
            }
        }

        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Every enemy is drawn with the manager's one sprite sheet, in list order.
            foreach (Enemy enemy in enemyList) 
                enemy.draw(gameTime, spriteBatch, spriteSheet);
        }
    }
}
