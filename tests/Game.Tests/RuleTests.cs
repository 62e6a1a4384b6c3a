/*
 * Tests the rules under the jobs by calling the game's managers, enemies and player directly
 * instead of running frames, each on a fresh Play that supplies the player, camera, audio and
 * score manager. Run calls an enemy's update a given number of times with the test's own lists:
 * shots holds player bullets that can hit the enemy, and fire collects what the enemy shoots. The
 * tests then count colours, speeds and health. Survives and Pixel serve the shield and stage sign
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the jobs rest on, on the game's own managers and content.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Player bullets handed to enemies to be hit by; xUnit makes a new test class for each
        /// test, so the lists start empty.
        /// </summary>
        readonly List<Bullet> shots = new List<Bullet>();
        /// <summary>
        /// Enemy bullets fired during Run or StageManager.update.
        /// </summary>
        readonly List<Bullet> fire = new List<Bullet>();
        /// <summary>
        /// Enemy list passed to updates; the tests leave it empty.
        /// </summary>
        readonly List<Enemy> enemies = new List<Enemy>();

        void Run(Play play, Enemy e, int updates)
        {
            var g = play.Game;
            // The loop index goes in as the last argument, so it starts at 0 again on each call to
            // Run.
            for (int i = 0; i < updates; i++)
                e.update(new GameTime(), g.player, g.cam, shots, fire, enemies, play.Audio, g.scoreManager, i);
        }

        /// <summary>A still player bullet whose centre point is at (x + 1.5, y + 7).</summary>
        PlayerBullet Shot(float x, float y)
        {
            // Zero speed, so the bullet stays where it is put and meets the enemy on the next
            // update.
            var b = new PlayerBullet(x, y, 0, 0, 0);
            shots.Add(b);
            return b;
        }

        [Fact]
        public void ScoreTableInsertsInOrderShiftsNamesDownAndDiscardsAMiss()
        {
            using var play = new Play();
            var s = play.Game.scoreManager;
            // 1000 misses the table, so checkNewHighScore is false and the score is cleared to 0.
            s.currentScore = 1000;
            Assert.False(s.checkNewHighScore());
            Assert.Equal(0, s.currentScore);

            // A marked name on the top entry shows that names shift down with their scores.
            s.highScores[0].name = new[] { 1, 2, 3 };
            s.currentScore = 20000;
            Assert.True(s.checkNewHighScore());
            // 20000 goes in at index 0; the others move down one, 2000 ends the table, the new
            // entry's name is {0, 255, 255} and the score is cleared.
            s.insertHighScore();
            Assert.Equal(0, s.newScorePos);
            Assert.Equal(new[] { 20000, 10000, 9000, 8000, 7000, 6000, 5000, 4000, 3000, 2000 }, s.highScores.Select(h => h.score));
            Assert.Equal(new[] { 0, 255, 255 }, s.highScores[0].name);
            Assert.Equal(new[] { 1, 2, 3 }, s.highScores[1].name);
            Assert.Equal(0, s.currentScore);
        }

        [Fact]
        public void Enemy2FiresEveryShootWaitPlusOneFramesInRunsOfItsTwoColours()
        {
            using var play = new Play();
            // Ten updates give five shots, one every second update, the colour changing from 0 to
            // 1 after two; each is a square bullet moving at (2.5, 0).
            Run(play, new Enemy2(100, 50, 0, 0, 2.5f, 0, 1, 0, 1, 2, 3), 10);
            Assert.Equal(new[] { 0, 0, 1, 1, 1 }, fire.Select(b => b.color));
            Assert.All(fire, b => Assert.Equal(new Vector2(2.5f, 0), Assert.IsType<EnemySquareBullet>(b).speed));
        }

        [Fact]
        public void BossAceleracionWaitsThenFiresRingsOfFifteenEverySixteenFramesAndTakesShotDamage()
        {
            using var play = new Play();
            var boss = new BossAceleracion(112, 32, 32, 128, 0);
            // Thirty-two updates fire nothing; the next 17 fire two rings of 15, sixteen updates
            // apart, each bullet of colour 2 at speed 1.5.
            Run(play, boss, 32);
            Assert.Empty(fire);
            Run(play, boss, 17);
            Assert.Equal(30, fire.Count);
            Assert.All(fire, b => Assert.Equal(2, b.color));
            Assert.All(fire, b => Assert.Equal(1.5f, b.speed.Length(), 3));

            // A still shot at offset (6, 1) from the boss lands on the next update, leaving 511
            // health points and marking the shot for removal.
            var shot = Shot(boss.pos.X + 6, boss.pos.Y + 1);
            Run(play, boss, 1);
            Assert.Equal(511, boss.healthPoints);
            Assert.True(shot.remove);
        }

        [Fact]
        public void BossOndasRingsAtFullHealthOnceThenByHealthBandsAndCrossesWhenLow()
        {
            using var play = new Play();
            // The player is placed at (0, 224), the bottom left.
            play.Game.player.pos = new Vector2(0, 224);
            var boss = new BossOndas(120, 32, 32, 128, 0);
            // The first update at full health fires a ring of 180 in one colour, 0 or 2; the next
            // 63 fire nothing, so full health rings once.
            Run(play, boss, 1);
            Assert.Equal(180, fire.Count);
            Assert.Single(fire.Select(b => b.color).Distinct(), c => c == 0 || c == 2);
            Run(play, boss, 63);
            Assert.Equal(180, fire.Count);

            // One shot drops health to 999; the next 64 updates fire one more ring of 180, for
            // 360.
            Shot(boss.pos.X + 10, boss.pos.Y + 5);
            Run(play, boss, 64);
            Assert.Equal(999, boss.healthPoints);
            Assert.Equal(360, fire.Count);

            // At 200 health a run of 64 updates fires 180 bullets, half colour 0 and half colour
            // 2, each at speed 1.5.
            boss.healthPoints = 200;
            fire.Clear();
            Run(play, boss, 64);
            Assert.Equal(180, fire.Count);
            Assert.Equal(90, fire.Count(b => b.color == 0));
            Assert.Equal(90, fire.Count(b => b.color == 2));
            Assert.All(fire, b => Assert.Equal(1.5f, b.speed.Length(), 3));
        }

        [Fact]
        public void BossBoingShieldBallsStopShotsItsBodyTakesThemAndItThrowsBouncingBalls()
        {
            using var play = new Play();
            play.Game.player.pos = new Vector2(0, 224);
            var boss = new BossBoing(120, 112, 32, 128, 0);
            Run(play, boss, 1);
            // A ball moved in front of the body takes the shot the body would have taken.
            Play.Field<shieldBall[]>(boss, "shieldBallArray")[0].pos = boss.pos + new Vector2(8, 4);
            // The shot is at (10, 5) from the boss, its centre at (11.5, 12); it is hit, yet
            // health stays 1600.
            var blocked = Shot(boss.pos.X + 10, boss.pos.Y + 5);
            Run(play, boss, 1);
            Assert.True(blocked.hit);
            Assert.Equal(1600, boss.healthPoints);

            shots.Clear();
            // With the first shot cleared, a second at the same place hits the body, taking health
            // from 1600 to 1599.
            var body = Shot(boss.pos.X + 10, boss.pos.Y + 5);
            Run(play, boss, 1);
            Assert.True(body.hit);
            Assert.Equal(1599, boss.healthPoints);

            // No ball comes in the first 159 updates; the loop then runs up to 480 more until the
            // first, a single bouncing ball of colour 2.
            Run(play, boss, 156);
            Assert.Empty(fire);
            for (int i = 0; i < 480 && fire.Count == 0; i++) Run(play, boss, 1);
            Assert.Equal(2, Assert.IsType<EnemyBoingBullet>(Assert.Single(fire)).color);

            // Dead, it leaves the screen with its shield balls.
            boss.healthPoints = 0;
            // Two updates at 0 health put every shield ball below y 240, past the bottom of the
            // field.
            Run(play, boss, 2);
            Assert.All(Play.Field<shieldBall[]>(boss, "shieldBallArray"), b => Assert.True(b.pos.Y > 240));
        }

        [Fact]
        public void BossLaserFiresEightASpiralFrameWithOneInEightColourTwoAndTakesShotDamage()
        {
            using var play = new Play();
            var boss = new BossLaser(120, 112, 32, 128, 0);
            // The first update fires eight bullets at speed 1.5, seven of colour 0, then one of
            // colour 2.
            Run(play, boss, 1);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 2 }, fire.Select(b => b.color));
            Assert.All(fire, b => Assert.Equal(1.5f, b.speed.Length(), 3));

            // A shot leaves 511 health points, and the update fires eight more, 16 in all.
            Shot(boss.pos.X + 6, boss.pos.Y + 1);
            Run(play, boss, 1);
            Assert.Equal(511, boss.healthPoints);
            Assert.Equal(16, fire.Count);
        }

        [Fact]
        public void BulletsPastTheFieldAreRemovedAndBoingBallsBounce()
        {
            using var play = new Play();
            var g = play.Game;
            var b = play.Bullets;
            var kept = new EnemyRegularBullet(100, 240, 0, 0, 0);
            var bouncing = new EnemyBoingBullet(250, 100, 1.5f, 0, 2);
            // Each bullet sits just inside or just past an edge: enemy bullets at y 241 and x -9
            // go while one at y 240 stays; player bullets at x 321 and y -11 go while one at y -10
            // stays.
            b.enemyBulletList.AddRange(new Bullet[] { new EnemyRegularBullet(100, 241, 0, 0, 0), new EnemySquareBullet(-9, 100, 0, 0, 1), kept, bouncing });
            b.addPlayerBullet(321, 100, 0, 0, 0);
            b.addPlayerBullet(100, -11, 0, 0, 0);
            b.addPlayerBullet(100, -10, 0, 0, 0);
            b.update(new GameTime(), g.player, enemies, play.Audio, g.scoreManager, 0);
            Assert.Equal(new Bullet[] { kept, bouncing }, b.enemyBulletList);
            // The boing ball at x 250 moving right reverses to -1.5 and is kept.
            Assert.Equal(-1.5f, bouncing.speed.X);
            Assert.Equal(-10, Assert.Single(b.playerBulletList).pos.Y);
        }

        [Fact]
        public void ShieldTakesOnlyItsOwnColourAndOverheatsAfter80FramesFor160()
        {
            using var play = new Play();
            var l1 = new KeySet { stickDirection = -1, L1Button = true };
            var r1 = new KeySet { stickDirection = -1, R1Button = true };
            // With the stick still, R1 takes colour 1, while L1 takes colour 0 but not 1 or 2.
            Assert.True(Survives(play, r1, 1));
            Assert.False(Survives(play, l1, 1));
            Assert.True(Survives(play, l1, 0));
            Assert.False(Survives(play, l1, 2));

            // A new Player, so no heat from the earlier steps carries over; 80 held steps keep
            // absorbing and the 81st overheats.
            var p = new Player(null);
            for (int i = 0; i < 80; i++) play.Step(p, l1);
            Assert.True(p.absorb);
            play.Step(p, l1);
            Assert.True(Play.Field<bool>(p, "overheat"));
            Assert.False(p.absorb);
            // Overheat lasts 160 more steps and clears on the 161st.
            for (int i = 0; i < 160; i++) play.Step(p, l1);
            Assert.True(Play.Field<bool>(p, "overheat"));
            play.Step(p, l1);
            Assert.False(Play.Field<bool>(p, "overheat"));
            // Still held from the overheat: the shield waits for a release.
            Assert.False(p.absorb);
        }

        /// <summary>A still bullet of the colour on the player's core, one frame with the keys.</summary>
        static bool Survives(Play play, KeySet keys, int colour)
        {
            var g = play.Game;
            var p = g.player;
            // The player may be dead from the previous call, so she is revived first.
            p.dead = false;
            play.Bullets.enemyBulletList.Add(new EnemyRegularBullet(p.pos.X + 4, p.pos.Y + 4, 0, 0, colour));
            // The step raises or lowers the shield; the bullet update then either absorbs the
            // bullet or kills the player, removing it either way.
            play.Step(p, keys);
            play.Bullets.update(new GameTime(), p, g.enemyManager.enemyList, play.Audio, g.scoreManager, 0);
            Assert.Empty(play.Bullets.enemyBulletList);
            return !p.dead;
        }

        [Fact]
        public void StageSignFadesInAndOutAndIsDrawnWhileShown()
        {
            using var play = new Play();
            var g = play.Game;
            var stage = g.stageManager;
            void Update(int n)
            {
                for (int i = 0; i < n; i++)
                    stage.update(new GameTime(), g.player, g.cam, fire, g.enemyManager, play.Audio, g.scoreManager);
            }
            // Twenty updates take fadeValue to 95 with the sign drawn; 80 more fade it to 0, and
            // the next hides the sign, leaving black.
            Update(20);
            Assert.Equal(95, Play.Field<int>(stage, "fadeValue"));
            Assert.Equal(new Color(213, 182, 30), Pixel(play, 40, 12));
            Update(80);
            Assert.Equal(0, Play.Field<int>(stage, "fadeValue"));
            Update(1);
            Assert.False(Play.Field<bool>(stage, "showSign"));
            Assert.Equal(Color.Black, Pixel(play, 40, 12));
        }

        /// <summary>The pixel that StageManager.draw leaves on a black 256x240 target.</summary>
        static Color Pixel(Play play, int x, int y)
        {
            var device = play.Game.GraphicsDevice;
            // Draws into an offscreen 256 by 240 target cleared to black and reads it back; pixel
            // (40, 12) is element 12 * 256 + 40 = 3112.
            using var target = new RenderTarget2D(device, 256, 240);
            using var batch = new SpriteBatch(device);
            device.SetRenderTarget(target);
            device.Clear(Color.Black);
            batch.Begin();
            play.Game.stageManager.draw(new GameTime(), batch);
            batch.End();
            // The target is unset before GetData, so it is read while not being drawn to.
            device.SetRenderTarget(null);
            var data = new Color[256 * 240];
            target.GetData(data);
            return data[y * 256 + x];
        }
    }
}
