/*
 * Runs the player ship one frame at a time from a KeySet: left-stick movement clamped to a 256x240
 * field, an L2 dash of 40 pixels, eight-way aiming and twin-bullet fire from the face buttons, and
 * an L1/R1 absorb shield that can overheat. draw reads the animation frame, shield fade, dash
 * trail and shadow position that update last set. Bullets are created only through BulletManager,
 * and enemy bullets act back on the player through died() and the public absorb fields. Once dead
 * is set, update plays the death sound and returns State.mainMenu instead of State.game until
 * resetState restores the spawn state.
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
    public class Player
    {
        /// <summary>
        /// Sprite rotation in radians, clockwise on screen from the up aim at 0. It changes only
        /// when a turn completes, and it is used for the ship, shield and shadow and as the angle
        /// given to each new bullet.
        /// </summary>
        private double rotationAngle;
        private Point currentFrame;
        private Texture2D playerSprite;
        public Vector2 pos;
        /// <summary>
        /// Stick direction snapped to the same eight codes as direction, or -1 when the stick is
        /// centered.
        /// </summary>
        private int closestMoveDir;
        /// <summary>
        /// changeDir is the aim requested by the buttons this update and prevChangeDir the one from
        /// the update before; a turn needs them equal for several updates in a row.
        /// </summary>
        private int changeDir;
        private int prevChangeDir;
        /// <summary>
        /// Counts consecutive firing updates and is 0 when not firing; the modulo tests in update
        /// pace the sound and the volleys from it.
        /// </summary>
        private int shootTime = 0;
        private bool shoot = false;
        /// <summary>
        /// Bullet speed in pixels per update for straight shots; diagonal shots use 0.67 of it on
        /// each axis.
        /// </summary>
        private int shootSpeed = 8;
        private int frameX = 0;
        private int frameY = 0;
        /// <summary>
        /// The player box is 16x16 pixels, which is also the width of each ship frame on the sheet.
        /// </summary>
        private int sizeX = 16;
        private int sizeY = 16;
        /// <summary>
        /// Scratch position reused by draw for the ship, each trail ghost and the shield.
        /// </summary>
        private Vector2 drawPos = new Vector2(0, 0);
        private Vector2 rotationPoint = new Vector2(8, 8);
        /// <summary>
        /// Shadow screen position, recomputed at the end of each update from the player position.
        /// </summary>
        private Vector2 shadowPos = new Vector2(0, 0);
        private Vector2 shadowCenter = new Vector2(4, 4);
        public bool active = true;
        public bool dead = false;
        private SpriteEffects effect = SpriteEffects.None;
        /// <summary>
        /// Current aim, 0 to 7: 0 right, 1 up-right, 2 up, 3 up-left, 4 left, 5 down-left, 6 down,
        /// 7 down-right. It starts up.
        /// </summary>
        private int direction = 2;
        private int changeDirCont = 0;
        /// <summary>
        /// changeDirCont must climb from 0 to this value while the same new aim is held before the
        /// turn happens.
        /// </summary>
        private int changeDirTime = 3;
        private int directionX = 0;
        private int directionY = 0;
        private int speedX = 2;
        private int speedY = 2;
        private int prevDirectionX = 0;
        private int prevDirectionY = 0;
        /// <summary>
        /// Position before the last dash, used to rebuild the dash direction when the landing point
        /// is clamped.
        /// </summary>
        private Vector2 teleportOrigin = new Vector2(0, 0); 
        /// <summary>
        /// Unit dash direction with Y positive upward, as on the stick; draw places the trail
        /// ghosts behind the player along it.
        /// </summary>
        private Vector2 teleportDir = new Vector2(0, 0); 
        private bool teleport = false;
        /// <summary>
        /// Counts updates after a dash; the trail ends once it reaches 4.
        /// </summary>
        private int teleportCont = 0;
        private int teleportDist = 40;
        /// <summary>
        /// Shield color set by the last L1 or R1 press and compared with the color of enemy
        /// bullets; -1 until the first press.
        /// </summary>
        public int absorbColor = -1;
        public bool absorb = false;
        /// <summary>
        /// Updates the shield has been open. Each absorbed bullet resets it to 0, and the shield
        /// overheats when it reaches absorbMaxTime.
        /// </summary>
        public int absorbCont = 0;
        private int absorbMaxTime = 80;
        /// <summary>
        /// Set by an enemy bullet when it is absorbed; update consumes it and restarts the shield
        /// timer.
        /// </summary>
        public bool absorbed = false;
        /// <summary>
        /// Shield opacity in percent, 0 to 100 in steps of 10; draw divides it by 100.
        /// </summary>
        private int absorbTransparency = 0;
        /// <summary>
        /// True while L1 or R1 is held during overheat, which keeps the shield from reopening until
        /// both are released.
        /// </summary>
        public bool absorbOverheat = false;
        /// <summary>
        /// True while a released shield fades out; shield buttons are ignored until the fade ends.
        /// </summary>
        public bool stopAbsorb = false;
        private bool overheat = false;
        private int overheatCont = 0;
        /// <summary>
        /// Updates an overheat lasts: overheatCont must climb from 0 to 160.
        /// </summary>
        private int overheatTime = 160;

        /// <summary>
        /// Starts at the spawn point (120, 144), the same one resetState uses, aiming up.
        /// </summary>
        public Player(Texture2D playerSprite)
        {
            currentFrame = new Point(0, 0);
            pos = new Vector2(120, 144);
            this.playerSprite = playerSprite;
        }

        /// <summary>
        /// Keeps frame (0, 0); draw takes its frame column from frameX instead.
        /// </summary>
        public void animationManager()
        {
            currentFrame.Y = 0;
            currentFrame.X = 0;
        }

        /// <summary>
        /// Only marks the player dead; the next update turns this into the death sound and the main
        /// menu state.
        /// </summary>
        public void died()
        {
            dead = true;
        }

        /// <summary>
        /// Puts position, movement, shield and overheat state back to spawn values. Aim, rotation,
        /// dash, fire counters, stopAbsorb and absorbOverheat keep their current values.
        /// </summary>
        public void resetState()
        {
            dead = false;
            effect = SpriteEffects.None;
            pos.X = 120f;
            pos.Y = 144f;
            directionX = 0;
            directionY = 0;
            speedX = 2;
            speedY = 2;
            prevDirectionX = 0;
            prevDirectionY = 0;
            absorbColor = -1;
            absorb = false;
            absorbCont = 0;
            currentFrame.Y = 0;
            absorbed = false;
            absorbTransparency = 0;
            overheat = false;
            overheatCont = 0;
        }

        /// <summary>
        /// Handles one frame in a fixed order: death check, stick movement, field clamp, dash,
        /// aiming and firing, shield and overheat, then the shadow.
        /// </summary>
        public State update(GameTime gameTime, KeySet keySet, Background map, List<Enemy> enemyList, AudioManager audioManager, BulletManager bulletManager)
        {
            // Returns before any movement or firing, so a dead player does nothing else; dead
            // stays true until resetState, so this repeats on every update until then.
            if (dead)
            {
                audioManager.playSound((int)Song.playerDead, 600, 0f);
                audioManager.stopInstance(0, -1);
                return State.mainMenu;
            }

            // Moves 2.5 pixels per unit of stick. Y is subtracted because the stick reads up as
            // positive while screen Y grows downward.
            pos.X += keySet.leftStickX * 2.5f;
            pos.Y -= keySet.leftStickY * 2.5f;

            double module, angle;
            // Snaps the stick to one of eight 45-degree sectors. Asin only returns -π/2 to π/2, so
            // the sign of X chooses the right or left half, and the bounds ±π/8 (0.3927) and ±3π/8
            // (1.1781) split each half.
            if (keySet.leftStickX != 0 || keySet.leftStickY != 0)
            {
                module = Math.Sqrt(Math.Pow(keySet.leftStickX, 2) + Math.Pow(keySet.leftStickY, 2));
                // Example: stick (0.7, 0.7) gives module about 0.99 and angle asin(0.707) ≈ 0.785,
                // inside [0.3927, 1.1781), so the code is 1, up-right.
                angle = Math.Asin(keySet.leftStickY / module);

                if (keySet.leftStickX > 0)
                {
                    if (angle < -1.1781) closestMoveDir = 6;
                    else if (angle >= -1.1781 && angle < -0.3927) closestMoveDir = 7;
                    else if (angle >= -0.3927 && angle < 0.3927) closestMoveDir = 0;
                    else if (angle >= 0.3927 && angle < 1.1781) closestMoveDir = 1;
                    else closestMoveDir = 2;
                }
                else
                {
                    // A stick with X exactly 0 lands in this half, where straight up or down still
                    // gives 2 or 6 because those bounds are the same in both halves.
                    if (angle < -1.1781) closestMoveDir = 6;
                    else if (angle >= -1.1781 && angle < -0.3927) closestMoveDir = 5;
                    else if (angle >= -0.3927 && angle < 0.3927) closestMoveDir = 4;
                    else if (angle >= 0.3927 && angle < 1.1781) closestMoveDir = 3;
                    else closestMoveDir = 2;
                }

            }
            else closestMoveDir = -1;
            //Collides Map
            if (pos.X < 0) pos.X = 0;
            // Keeps the 16x16 box inside the 256x240 field; for example, pos.X 250 becomes 256 -
            // 16 = 240.
            if (pos.X + sizeX > 256) pos.X = 256 - sizeX;
            if (pos.Y < 0) pos.Y = 0;
            if (pos.Y + sizeY > 240) pos.Y = 240 - sizeY;

            // Dashes only on the update when L2 goes down and only while no trail is running, so
            // holding L2 does not repeat the dash.
            if (!teleport && keySet.L2Button && !keySet.prevL2Button)
            {
                teleportOrigin.X = pos.X;
                teleportOrigin.Y = pos.Y;
                // With a centered stick, module is 0 and no dash happens, though the origin is
                // still recorded.
                module = (float)Math.Sqrt(keySet.leftStickX * keySet.leftStickX + keySet.leftStickY * keySet.leftStickY);
                if (module != 0)
                {
                    teleport = true;
                    teleportCont = 0;
                    teleportDir.X = (float)(keySet.leftStickX / module);
                    teleportDir.Y = (float)(keySet.leftStickY / module);
                    // Jumps teleportDist (40) pixels along the unit stick direction, with the same
                    // Y flip as normal movement; the checks below pull the landing point back
                    // inside the field.
                    pos.X += teleportDir.X * teleportDist;
                    pos.Y -= teleportDir.Y * teleportDist;
                    //Fix final position to don't surpass the map 
                    bool corregido = false;
                    if (pos.X < 0)
                    {
                        pos.X = 0;
                        corregido = true;
                    }

                    if (pos.X + sizeX > 256)
                    {
                        pos.X = 256 - sizeX;
                        corregido = true;
                    }

                    if (pos.Y < 0)
                    {
                        pos.Y = 0;
                        corregido = true;
                    }

                    if (pos.Y + sizeY > 240)
                    {
                        pos.Y = 240 - sizeY;
                        corregido = true;
                    }

                    //Fix teleportDir according to final position (to don't surpass the map)
                    if (corregido)
                    {
                        //Calculate new direction
                        float newDirX = pos.X - teleportOrigin.X;
                        // After clamping, the direction is rebuilt from the real displacement so
                        // the trail follows the shortened path. Y is negated again to keep stick
                        // orientation. If the clamp lands the player back on the origin, both
                        // offsets are 0 and module is set to 1, so the direction is 0 and the trail
                        // stays on her.
                        float newDirY = pos.Y - teleportOrigin.Y;

                        //Calculate new module vector
                        module = (float)Math.Sqrt(newDirX * newDirX + newDirY * newDirY);
                        if (module == 0) module = 1;
                        teleportDir.X = (float)(newDirX / module);
                        teleportDir.Y = (float)(-(newDirY / module));
                    }
                }
            }
            else
            {
                // Runs on every update that starts no dash. It counts 0 to 4 and then clears
                // teleport, so the trail shows on the dash update and the four after it, and no
                // new dash can start in that time.
                if (teleportCont == 4) 
                    teleport = false;
                else teleportCont++;
            }
            
            // Saved before the button chain so each branch can tell whether the same new aim was
            // also requested on the last update.
            prevChangeDir = changeDir;

            //Change direction
            if (keySet.OButton && !keySet.TButton && !keySet.XButton) // Shoot right
            {
                // A turn needs the same new aim on consecutive updates. The first update resets
                // changeDirCont to 0, the next three count it to 3, and the fifth sets direction,
                // rotationAngle and shoot. If changeDir already matched from an earlier attempt,
                // the count carries on. Until the turn, shoot keeps its last value. Holding the
                // current aim just fires. The chain is if-else, so an earlier button combination
                // wins.
                if (direction != 0) // change right
                {
                    changeDir = 0;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 0;
                            // Rotation per aim: right π/2, up-right π/4, up 0, up-left -π/4, left
                            // 3π/2, down-left 5π/4, down π, down-right 3π/4.
                            rotationAngle = 1.5708f;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.OButton && keySet.TButton) // Shoot up right
            {
                if (direction != 1) // change up right
                {
                    changeDir = 1;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 1;
                            rotationAngle = 0.7854f;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.TButton && !keySet.OButton && !keySet.CButton) // Shoot up
            {
                if (direction != 2) // change up
                {
                    changeDir = 2;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 2;
                            rotationAngle = 0;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.TButton && keySet.CButton) // Shoot up left
            {
                if (direction != 3)
                {
                    changeDir = 3;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 3;
                            rotationAngle = -0.7854f;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.CButton && !keySet.TButton && !keySet.XButton) // Shoot left
            {
                if (direction != 4) // change left
                {
                    changeDir = 4;
                    if (changeDir == prevChangeDir)
                    {
                        
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 4;
                            rotationAngle = 4.7124;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.CButton && keySet.XButton) // Shoot down left
            {
                if (direction != 5) // change down left
                {
                    changeDir = 5;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 5;
                            rotationAngle = 3.927;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.XButton && !keySet.CButton && !keySet.OButton) // Shoot down
            {
                if (direction != 6) // change down
                {
                    changeDir = 6;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 6;
                            rotationAngle = 3.1416;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else if (keySet.XButton && keySet.OButton) // Shoot down right
            {
                if (direction != 7) // change down right
                {
                    changeDir = 7;
                    if (changeDir == prevChangeDir)
                    {
                        if (changeDirCont == changeDirTime)
                        {
                            changeDirCont = 0;
                            direction = 7;
                            rotationAngle = 2.3562;
                            
                            shoot = true;
                        }
                        else changeDirCont++;
                    }
                    else changeDirCont = 0;
                }
                else shoot = true;
            }
            else shoot = false;

            // Picks the ship frame from movement relative to the aim: moving 90 degrees
            // counter-clockwise of the aim gives frame 1, 90 degrees clockwise gives frame 2, and
            // anything else or no movement gives 0.
            if (!(closestMoveDir == -1))
            {
                // Example: aiming right (0) and moving up (2): (0 + 2) % 8 = 2, so frameX is 1.
                // Aiming up (2) and moving right (0): (2 - 2 + 8) % 8 = 0, so frameX is 2.
                if ((direction + 2) % 8 == closestMoveDir) frameX = 1;
                else if ((direction - 2 + 8) % 8 == closestMoveDir) frameX = 2;
                else frameX = 0;
            }
            else frameX = 0;

            // shootTime is 0 when firing begins, so the first firing update both plays the sound
            // and spawns a volley.
            if (shoot)
            {
                // Shot sound on every fifth firing update.
                if (shootTime % 5 == 0)
                {
                    audioManager.playSound((int)Song.playerShoot, 400, 0f);
                }

                // Spawns a pair of bullets on every third firing update, offset so they sit side
                // by side for the current aim. The last two arguments are the X and Y speeds for
                // that aim, such as (8, 0) for right and (0, -8) for up.
                if (shootTime % 3 == 0)
                {
                    switch (direction)
                    {
                        case 0:
                            bulletManager.addPlayerBullet(pos.X + 6.5f, pos.Y - 1.5f, (float)rotationAngle, shootSpeed, 0);
                            bulletManager.addPlayerBullet(pos.X + 6.5f, pos.Y + 3.5f, (float)rotationAngle, shootSpeed, 0);
                            break;
                        case 1:
                            // Diagonal speed is 0.67 * 8 = 5.36 on each axis, about 7.6 pixels per
                            // update in total, close to the straight 8.
                            bulletManager.addPlayerBullet(pos.X + 5f, pos.Y - 1.5f, (float)rotationAngle, 0.67f * shootSpeed, -0.67f * shootSpeed);
                            bulletManager.addPlayerBullet(pos.X + 8.5f, pos.Y + 2f, (float)rotationAngle, 0.67f * shootSpeed, -0.67f * shootSpeed);
                            break;
                        case 2:
                            bulletManager.addPlayerBullet(pos.X + 4, pos.Y + 1f, (float)rotationAngle, 0, -shootSpeed);
                            bulletManager.addPlayerBullet(pos.X + 9, pos.Y + 1f, (float)rotationAngle, 0, -shootSpeed);
                            break;
                        case 3:
                            bulletManager.addPlayerBullet(pos.X + 7.5f, pos.Y - 1.5f, (float)rotationAngle, -0.67f * shootSpeed, -0.67f * shootSpeed);
                            bulletManager.addPlayerBullet(pos.X + 4f, pos.Y + 2f, (float)rotationAngle, -0.67f * shootSpeed, -0.67f * shootSpeed);
                            break;
                        case 4:
                            bulletManager.addPlayerBullet(pos.X + 6.5f, pos.Y - 1.5f, (float)rotationAngle, -shootSpeed,0);
                            bulletManager.addPlayerBullet(pos.X + 6.5f, pos.Y + 3.5f, (float)rotationAngle, -shootSpeed, 0);
                            break;
                        case 5:
                            bulletManager.addPlayerBullet(pos.X + 4, pos.Y + 0, (float)rotationAngle, -0.67f * shootSpeed, 0.67f * shootSpeed);
                            bulletManager.addPlayerBullet(pos.X + 8, pos.Y + 3, (float)rotationAngle, -0.67f * shootSpeed, 0.67f * shootSpeed);                           
                            break;
                        case 6:
                            bulletManager.addPlayerBullet(pos.X + 4f , pos.Y + 1f, (float)rotationAngle, 0, shootSpeed);
                            bulletManager.addPlayerBullet(pos.X + 9f, pos.Y + 1f, (float)rotationAngle, 0, shootSpeed);
                            break;
                        case 7:
                            bulletManager.addPlayerBullet(pos.X + 5f , pos.Y + 3f, (float)rotationAngle, 0.67f * shootSpeed, 0.67f * shootSpeed);
                            bulletManager.addPlayerBullet(pos.X + 8.5f, pos.Y + 0f, (float)rotationAngle, 0.67f * shootSpeed, 0.67f * shootSpeed);
                            break;
                    }
                }

                shootTime++;
            }
            else shootTime = 0;

            // An absorbed bullet restarts the shield timer, so steady absorbing delays overheat.
            // The flag is cleared so each absorb counts only once.
            if (absorbed)
            {
                absorbed = false;
                absorbCont = 0;
            }

            // Overheat lasts overheatTime updates, then clears overheat, stopAbsorb and absorb
            // together.
            if (overheat)
            {
                if (overheatCont == overheatTime)
                {
                    overheat = false;
                    overheatCont = 0;
                    stopAbsorb = false;
                    absorb = false;
                }
                else overheatCont++;

                // Checked after the timer, so a shield button still held when overheat ends leaves
                // absorbOverheat true and keeps the shield closed until L1 and R1 are both
                // released.
                if (keySet.R1Button || keySet.L1Button)
                    absorbOverheat = true;
                else absorbOverheat = false;
            }

            // L1 takes precedence over R1. The color follows the button even during overheat, but
            // absorb is raised only outside it.
            if(!stopAbsorb)
            {
                if (keySet.L1Button)
                {
                    if (!overheat && !absorbOverheat) absorb = true;
                    absorbColor = (int)J_absorb.L1J;
                }
                else if (keySet.R1Button)
                {
                    if (!overheat && !absorbOverheat) absorb = true;
                    absorbColor = (int)J_absorb.R1J;
                }
                else
                {
                    // Releasing both buttons while the shield is open starts the fade-out;
                    // releasing also clears absorbOverheat.
                    if (absorb)
                    {
                        absorb = false;
                        stopAbsorb = true;
                    }
                    absorbOverheat = false;
                }
            }
                       

            // Opening adds 10 percent opacity per update, reaching full after 10 updates.
            if (absorb)
            {
                if (absorbTransparency < 100) absorbTransparency += 10;
                // At 56 updates (80 - 24) the charge sound plays, and draw switches the shield
                // frame at the same count.
                if (absorbCont == absorbMaxTime - 24) audioManager.playSound((int)Song.playerAbsorberCharge, 900, 0f);
                // At 80 updates with no absorb, the shield overheats. It closes at once with
                // opacity 0 and skips the fade.
                if (absorbCont == absorbMaxTime)
                {
                    audioManager.playSound((int)Song.playerAbsorberActive, 900, 0f);
                    overheat = true;
                    absorb = false;
                    absorbCont = 0;
                    absorbTransparency = 0;
                }
                else absorbCont++;
            }
            else if (stopAbsorb)
            {
                // Fades 10 percent per update, so 10 updates from full. After that, the shield
                // buttons are read again and the timer restarts.
                if (absorbTransparency > 0) absorbTransparency -= 10;
                else
                {
                    stopAbsorb = false;
                    absorbCont = 0;
                }
            }

            // The shadow follows the player, scaled down and offset; the spawn point (120, 144)
            // gives (123, 134.4).
            shadowPos.X = 48 + pos.X * 0.625f;
            shadowPos.Y = 48 + pos.Y * 0.6f;
            return State.game;
        }

        /// <summary>
        /// Draws the ship, the dash trail, the shield and two faint shadow copies; overheat tints
        /// the ship and trail red.
        /// </summary>
        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Adds 8 because the sprite rotates about its center (8, 8), which leaves the
            // unrotated frame's top-left at pos.
            drawPos.X = pos.X + 8;
            drawPos.Y = pos.Y + 8;
            rotationPoint.X = 8;
            rotationPoint.Y = 8;
            if (overheat)
            {
                spriteBatch.Draw(playerSprite,
                drawPos,
                new Rectangle(frameX * sizeX, 0, sizeX, sizeY),
                Color.Red,
                (float)rotationAngle,
                rotationPoint,
                1.0f,
                effect,
                0.5f);
            }
            else
            {
                spriteBatch.Draw(playerSprite,
                drawPos,
                new Rectangle(frameX * sizeX, 0, sizeX, sizeY),
                Color.White,
                (float)rotationAngle,
                rotationPoint,
                1.0f,
                effect,
                0.5f);
            }

            //Teleport trail
            if (teleport)
            {
                //1
                drawPos.X = pos.X - teleportDir.X * 6 + 8;
                // Ghosts sit 6, 12 and 18 pixels behind the player along teleportDir at half, half
                // and quarter opacity. Y is added, not subtracted, because teleportDir.Y points
                // up.
                drawPos.Y = pos.Y + teleportDir.Y * 6 + 8;
                if (overheat)
                {
                    spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * sizeX, 0, sizeX, sizeY),
                    Color.Red * 0.5f,
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.5f);
                }
                else
                {
                    spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * sizeX, 0, sizeX, sizeY),
                    Color.White * 0.5f,
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.5f);
                }
                //2
                drawPos.X = pos.X - teleportDir.X * 12 + 8;
                drawPos.Y = pos.Y + teleportDir.Y * 12 + 8;
                if (overheat)
                {
                    spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * sizeX, 0 * sizeY, sizeX, sizeY),
                    Color.Red * 0.5f,
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.5f);
                }
                else
                {
                    spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * sizeX, 0 * sizeY, sizeX, sizeY),
                    Color.White * 0.5f,
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.5f);
                }
                //3
                drawPos.X = pos.X - teleportDir.X * 18 + 8;
                drawPos.Y = pos.Y + teleportDir.Y * 18 + 8;
                if (overheat)
                {
                    spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * sizeX, 0 * sizeY, sizeX, sizeY),
                    Color.Red * 0.25f,
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.5f);
                }
                else
                {
                    spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * sizeX, 0 * sizeY, sizeX, sizeY),
                    Color.White * 0.25f,
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.5f);
                }
            }

            // The shield frame is 18x18, so it rotates about (9, 9). It is drawn on the player,
            // not where the trail left drawPos.
            drawPos.X = pos.X + 8;
            drawPos.Y = pos.Y + 8;
            rotationPoint.X = 9;
            rotationPoint.Y = 9;
            // The 18x18 shield frame comes from row 16 for absorbColor 0, row 34 for any other
            // color, and row 52 once absorbCont reaches 56. Its opacity is absorbTransparency /
            // 100, so it is invisible whenever that is 0.
            if (absorbCont >= 0 && absorbCont < absorbMaxTime - 24)
            {
                if (absorbColor == 0)
                {
                    spriteBatch.Draw(
                        playerSprite,
                        drawPos,
                        new Rectangle(frameX * 18, 16, 18, 18),
                        Color.White * (absorbTransparency / 100.0f),
                        (float)rotationAngle,
                        rotationPoint,
                        1.0f,
                        effect,
                        0.49f);
                }
                else
                {
                    spriteBatch.Draw(playerSprite,
                        drawPos,
                        new Rectangle(frameX * 18, 34, 18, 18),
                        Color.White * (absorbTransparency / 100.0f),
                        (float)rotationAngle,
                        rotationPoint,
                        1.0f,
                        effect,
                        0.49f);
                }
            }
            else
            {
                spriteBatch.Draw(playerSprite,
                    drawPos,
                    new Rectangle(frameX * 18, 52, 18, 18),
                    Color.White * (absorbTransparency / 100.0f),
                    (float)rotationAngle,
                    rotationPoint,
                    1.0f,
                    effect,
                    0.49f);
            }

            // The shadow is the 8x8 cell at x 48 + frameX * 8, rotated about its center (4, 4) and
            // drawn twice at 5 percent opacity, on layer depths 0.85 and 0.75.
            spriteBatch.Draw(
                playerSprite,
                shadowPos,
                new Rectangle(48 + frameX * 8, 0 * 8, 8, 8),
                Color.White * 0.05f,
                (float)rotationAngle,
                shadowCenter,
                1,
                effect,
                0.85f);

            spriteBatch.Draw(
                playerSprite,
                shadowPos,
                new Rectangle(48 + frameX * 8, 0 * 8, 8, 8),
                Color.White * 0.05f,
                (float)rotationAngle,
                shadowCenter,
                1,
                effect,
                0.75f);
        }
    }
}
