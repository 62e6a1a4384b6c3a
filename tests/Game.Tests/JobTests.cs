/*
 * Runs the whole Game through Play, one real frame at a time, with keys held in MonoGame's own key
 * list. It checks each job a player can do: the intro and title, menu moves, starting stage zero,
 * shooting, the shield, stick and dash, death and name entry, the score table, free mode, options
 * and camera zoom. Press holds keys for one frame and releases them the next, so each counts as a
 * single press; Frames holds them for a given count. Private state is read through Play by
 * reflection, and each test disposes its own Play with using.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    /// <summary>One test a job, through the real Game and its keys.</summary>
    public class JobTests
    {
        [Fact]
        public void StartPlaysTheIntroThenTheTitleAndNOpensTheMainMenu()
        {
            using var play = new Play();
            Assert.Equal(State.intro, play.State);
            // Six hundred frames are not enough to leave the intro; ToTitle then runs frames until
            // the state changes, giving up after 2000.
            play.Frames(600);
            Assert.Equal(State.intro, play.State);
            play.ToTitle();
            Assert.Equal(State.mainMenu, play.State);
            Assert.Equal(0, play.Game.menu.currentScreen);
            // On screen 0, N opens screen 1, the main menu.
            play.Press(Keys.N);
            Assert.Equal(1, play.Game.menu.currentScreen);
        }

        [Fact]
        public void MainMenuWrapsUpAndDownAndXGoesBack()
        {
            using var play = new Play().ToTitle();
            play.Press(Keys.N);
            // Up from the first option wraps to option 3, and Down from there wraps back to 0, so
            // the menu has four options.
            play.Press(Keys.Up);
            Assert.Equal(3, play.Selected);
            play.Press(Keys.Down);
            Assert.Equal(0, play.Selected);
            // X returns from the main menu to screen 0.
            play.Press(Keys.X);
            Assert.Equal(0, play.Game.menu.currentScreen);
        }

        [Fact]
        public void BeginPlaysStageZeroWithMusicItsWavesAndTheScrollingMap()
        {
            using var play = new Play().ToTitle();
            var g = play.Game;
            play.Press(Keys.N);
            // The second N selects Begin, option 0, and is held for one frame only, so the state
            // is checked with no release frame after it.
            play.Frames(1, Keys.N);
            Assert.Equal(State.game, play.State);
            Assert.Equal(0, g.enemyManager.stage);
            Assert.True(g.backGround.drawBackground && g.backGround.drawClouds && !g.backGround.drawFlatColor);
            // Audio slot 0 has to be playing once the stage starts.
            Assert.Equal(SoundState.Playing, play.Audio.instanceArray[0].soundInstance.State);
            // Time 0: a line of 16 bullets from one edge.
            Assert.Equal(16, play.Bullets.enemyBulletList.Count);
            // Between the paths of the lines, so no bullet reaches her.
            g.player.pos = new Vector2(116, 148);
            // The map scroll before the wait; after 64 frames it must be 64 more, one step a
            // frame.
            int scroll = play.Scroll;
            play.Frames(32);
            // By frame 32 sixteen Enemy1 have arrived, and the first bullet line still counts
            // sixteen.
            Assert.Equal(16, g.enemyManager.enemyList.OfType<Enemy1>().Count());
            Assert.Equal(16, play.Bullets.enemyBulletList.Count);
            play.Frames(32);
            // The second line of sixteen comes by frame 64, giving 32 bullets, with the game still
            // running.
            Assert.Equal(32, play.Bullets.enemyBulletList.Count);
            Assert.Equal(scroll + 64, play.Scroll);
            Assert.Equal(State.game, play.State);
        }

        [Fact]
        public void HeldShotKeysTurnThenFirePairsThatKillAnEnemy1For40Points()
        {
            // Begun leaves stage -1 with no spawns and no bullets, so only what the test adds is
            // on the field.
            using var play = Play.Begun();
            var g = play.Game;
            var shots = play.Bullets.playerBulletList;
            g.player.pos = new Vector2(116, 148);
            // The enemy sits to the right of the player, in the path of shots that move 8 to the
            // right each frame.
            var enemy = new Enemy1(160, 144, 0, 0);
            g.enemyManager.enemyList.Add(enemy);

            // Three frames of S only turn the player to direction 2; the fourth turns her to
            // direction 0 and fires a pair of shots, and three more frames fire one more pair.
            play.Frames(3, Keys.S);
            Assert.Equal(2, Play.Field<int>(g.player, "direction"));
            Assert.Empty(shots);
            play.Frames(1, Keys.S);
            Assert.Equal(0, Play.Field<int>(g.player, "direction"));
            Assert.Equal(2, shots.Count);
            Assert.All(shots, b => Assert.Equal(new Vector2(8, 0), b.speed));
            play.Frames(3, Keys.S);
            Assert.Equal(4, shots.Count);

            bool woundedOnce = false;
            // Shots keep coming for at most 30 frames; woundedOnce records a frame where the enemy
            // was alive on 1 health point, showing it takes two hits before it dies.
            for (int i = 0; i < 30 && !enemy.dead; i++)
            {
                play.Frames(1, Keys.S);
                woundedOnce |= enemy.healthPoints == 1 && !enemy.dead;
            }
            Assert.True(woundedOnce);
            Assert.True(enemy.dead);
            // The kill is worth 40 points, and the enemy is swapped in the enemy list for four to
            // six EnemyExplosion1.
            Assert.Equal(40, g.scoreManager.currentScore);
            Assert.DoesNotContain(enemy, g.enemyManager.enemyList);
            Assert.InRange(g.enemyManager.enemyList.OfType<EnemyExplosion1>().Count(), 4, 6);
        }

        [Fact]
        public void HoldingNRaisesTheShieldThatAbsorbsColourZero()
        {
            using var play = Play.Begun();
            var p = play.Game.player;
            p.pos = new Vector2(116, 148);
            // A still bullet of colour 0 on the player's core, offset 4 from her position.
            play.Bullets.enemyBulletList.Add(new EnemyRegularBullet(p.pos.X + 4, p.pos.Y + 4, 0, 0, 0));
            // One frame of N raises the shield, which removes the bullet and leaves the player
            // alive.
            play.Frames(1, Keys.N);
            Assert.True(p.absorb);
            Assert.Empty(play.Bullets.enemyBulletList);
            Assert.False(p.dead);
            // Two more frames with no keys must leave the game running.
            play.Frames(2);
            Assert.Equal(State.game, play.State);
        }

        [Fact]
        public void StickMovesWithinTheFieldAndL2DashesFortyPixels()
        {
            using var play = new Play();
            var p = play.Game.player;
            // Step calls Player.update directly with a KeySet, bypassing the keyboard; one step of
            // stick right moves 2.5, from x 120 to 122.5.
            play.Step(p, new KeySet { stickDirection = -1, leftStickX = 1 });
            Assert.Equal(new Vector2(122.5f, 144), p.pos);
            // From (239, 1), a step right and up would pass the edges, so the position is held at
            // x 240 and y 0.
            p.pos = new Vector2(239, 1);
            play.Step(p, new KeySet { stickDirection = -1, leftStickX = 1, leftStickY = 1 });
            Assert.Equal(new Vector2(240, 0), p.pos);

            p.pos = new Vector2(100, 100);
            // Stick up with L2 newly pressed moves 2.5 plus a 40 pixel dash: 100 - 42.5 = 57.5.
            play.Step(p, new KeySet { stickDirection = 0, leftStickY = 1, L2Button = true });
            Assert.Equal(new Vector2(100, 57.5f), p.pos);
            // Still held: no second dash.
            play.Step(p, new KeySet { stickDirection = 0, leftStickY = 1, L2Button = true, prevL2Button = true });
            // Only the plain 2.5 step is made: 57.5 - 2.5 = 55.
            Assert.Equal(new Vector2(100, 55), p.pos);
        }

        [Fact]
        public void DeathOpensNameEntryForANewHighScoreWhichNSavesElseTheTable()
        {
            using var play = Play.Begun();
            var g = play.Game;
            var scores = g.scoreManager;
            // An enemy is added so the test can see death empty the enemy list.
            g.enemyManager.enemyList.Add(new Enemy1(0, 0, 0, 0));
            scores.currentScore = 5000;
            // After died and one frame, the game is back at the main menu on screen 8, name entry,
            // with the player revived, the enemies cleared and the stage time at 0.
            g.player.died();
            play.Frames(1);
            Assert.Equal(State.mainMenu, play.State);
            Assert.Equal(8, g.menu.currentScreen);
            Assert.False(g.player.dead);
            Assert.Empty(g.enemyManager.enemyList);
            Assert.Equal(0, g.stageManager.time);

            // Ties stay below: the new 5000 goes under the old one.
            Assert.Equal(6, scores.newScorePos);
            // name is the array the table holds, so the asserts below see each letter as it
            // changes.
            var name = scores.highScores[6].name;
            // The first letter starts at 0; Left wraps it to 25, and two Rights go 25 to 0 to 1,
            // so letters run 0 to 25.
            play.Press(Keys.Left);
            Assert.Equal(25, name[0]);
            play.Press(Keys.Right);
            play.Press(Keys.Right);
            Assert.Equal(1, name[0]);
            // N and then X leave name entry open with only the first letter kept; the rest hold
            // 255, as a newly inserted name does.
            play.Press(Keys.N);
            play.Press(Keys.X);
            Assert.Equal(8, g.menu.currentScreen);
            Assert.Equal(new[] { 1, 255, 255 }, name);
            // N, Right, N, N set the second letter to 1, leave the third at 0 and save, opening
            // the table on screen 7.
            play.Press(Keys.N);
            play.Press(Keys.Right);
            play.Press(Keys.N);
            play.Press(Keys.N);
            Assert.Equal(7, g.menu.currentScreen);

            // A new ScoreManager reads the table back: the second 5000, named {1, 1, 0}, sits at
            // index 6.
            var saved = new ScoreManager().highScores;
            Assert.Equal(new[] { 10000, 9000, 8000, 7000, 6000, 5000, 5000, 4000, 3000, 2000 }, saved.Select(s => s.score));
            Assert.Equal(new[] { 1, 1, 0 }, saved[6].name);

            // A score that misses the table shows the table.
            play.Press(Keys.X);
            play.Press(Keys.N);
            g.player.died();
            play.Frames(1);
            Assert.Equal(7, g.menu.currentScreen);
            Assert.Equal(saved.Select(s => s.score), scores.highScores.Select(s => s.score));
        }

        [Fact]
        public void HighScoresFromTheMainMenuShowTheTableInHighScoresTxt()
        {
            // Ten entries, each a line of three letter numbers and a line with its score: entry i
            // is named i, i+1, i+2 and scores 900 - 10i, so entry 3 is {3, 4, 5} with 870.
            var file = string.Concat(Enumerable.Range(0, 10).Select(i => $"{i} {i + 1} {i + 2} \n{900 - i * 10}\n"));
            using var play = new Play(file).ToTitle();
            play.Press(Keys.N);
            // Down selects option 1 of the main menu, the high scores, which N opens as screen 7.
            play.Press(Keys.Down);
            play.Press(Keys.N);
            Assert.Equal(7, play.Game.menu.currentScreen);
            var table = play.Game.scoreManager.highScores;
            Assert.Equal(new[] { 3, 4, 5 }, table[3].name);
            Assert.Equal(Enumerable.Range(0, 10).Select(i => 900 - i * 10), table.Select(s => s.score));
        }

        /// <summary>
        /// The stage is reached by rightPresses from stage 0, where -1 is one Left wrapping 0 round
        /// to 5; background is 0, 1 or 2 Right presses, and each stage must spawn exactly one enemy
        /// of the spawned type.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 0, typeof(Enemy2))]
        [InlineData(2, 2, 1, typeof(BossAceleracion))]
        [InlineData(3, 3, 2, typeof(BossOndas))]
        [InlineData(4, 4, 0, typeof(BossBoing))]
        [InlineData(5, -1, 1, typeof(BossLaser))]
        public void FreeModeBeginsTheChosenStageWithTheChosenBackground(int stage, int rightPresses, int background, Type spawned)
        {
            using var play = new Play().ToTitle();
            var g = play.Game;
            play.Press(Keys.N);
            // Two Downs select option 2, free mode, which opens screen 9.
            play.Press(Keys.Down);
            play.Press(Keys.Down);
            play.Press(Keys.N);
            Assert.Equal(9, g.menu.currentScreen);
            for (int i = 0; i < Math.Abs(rightPresses); i++) play.Press(rightPresses > 0 ? Keys.Right : Keys.Left);
            // Down moves from the stage choice to the background choice; after one more Down, N
            // begins.
            play.Press(Keys.Down);
            for (int i = 0; i < background; i++) play.Press(Keys.Right);
            play.Press(Keys.Down);
            play.Frames(1, Keys.N);

            Assert.Equal(State.game, play.State);
            Assert.Equal(stage, g.enemyManager.stage);
            Assert.IsType(spawned, Assert.Single(g.enemyManager.enemyList));
            // Background 0 draws the map and clouds, 1 clouds on a flat colour, and 2 the flat
            // colour alone.
            Assert.Equal(background == 0, g.backGround.drawBackground);
            Assert.Equal(background < 2, g.backGround.drawClouds);
            Assert.Equal(background > 0, g.backGround.drawFlatColor);
        }

        [Fact]
        public void OptionsSwitchLanguageDeleteRestoresTheTableAndExitQuits()
        {
            using var play = new Play().ToTitle();
            var g = play.Game;
            // The options screen's option list, taken before the screen is opened.
            var options = g.menu.screenArray[2].optionArray;
            play.Press(Keys.N);
            // Up wraps from option 0 to 3, which opens the options on screen 2.
            play.Press(Keys.Up);
            play.Press(Keys.N);
            Assert.Equal(2, g.menu.currentScreen);

            // Up selects option 2 on the options screen; two Rights cycle its value 0, 1, 0.
            play.Press(Keys.Up);
            play.Press(Keys.Right);
            Assert.Equal(1, options[2].currentValue);
            play.Press(Keys.Right);
            Assert.Equal(0, options[2].currentValue);

            // Changing and saving the top score makes highScores.txt differ from
            // highScoresOriginal.txt, so the restore can be seen.
            g.scoreManager.highScores[0].score = 99999;
            g.scoreManager.saveScores();
            var changed = File.ReadAllText("highScores.txt");
            play.Press(Keys.Down);
            // On the option below, N opens screen 6; an N there returns to screen 2 with the file
            // untouched, and only Up then N copies the original back and reloads the table with
            // 10000 on top.
            play.Press(Keys.N);
            Assert.Equal(6, g.menu.currentScreen);
            play.Press(Keys.N);
            Assert.Equal(2, g.menu.currentScreen);
            Assert.Equal(changed, File.ReadAllText("highScores.txt"));
            play.Press(Keys.N);
            play.Press(Keys.Up);
            play.Press(Keys.N);
            Assert.Equal(File.ReadAllText("highScoresOriginal.txt"), File.ReadAllText("highScores.txt"));
            Assert.Equal(10000, g.scoreManager.highScores[0].score);

            // Three Ups from there select the exit option, and the N frame sets the exit state.
            play.Press(Keys.Up);
            play.Press(Keys.Up);
            play.Press(Keys.Up);
            play.Frames(1, Keys.N);
            Assert.Equal(State.exit, play.State);
            // Platform is a private field of MonoGame's base Game class, so the base type is named
            // for the lookup; its _isExiting reads 1 once the exit has been asked for.
            var platform = Play.Field<object>(g, "Platform", typeof(Microsoft.Xna.Framework.Game));
            Assert.Equal(1, Play.Field<int>(platform, "_isExiting"));
        }

        [Fact]
        public void KeysNineAndZeroZoomTheCamera()
        {
            using var play = new Play();
            // D9 sets the zoom to 1 and D0 to 2, even during the intro.
            play.Frames(1, Keys.D9);
            Assert.Equal(1f, play.Game.cam.zoom);
            play.Frames(1, Keys.D0);
            Assert.Equal(2f, play.Game.cam.zoom);
        }
    }
}
