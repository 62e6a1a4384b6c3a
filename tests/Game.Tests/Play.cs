using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One Game, one window and one working directory at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The real Game, run one frame at a time under Xvfb, in a temporary working directory that
    /// holds copies of the shipped data files. Keys are held through MonoGame's own key list.
    /// </summary>
    public sealed class Play : IDisposable
    {
        // Set by the SDL platform when the Game is made.
        static List<Keys> keys => (List<Keys>)typeof(Keyboard)
            .GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        readonly string oldDir = Directory.GetCurrentDirectory();
        public readonly string Dir = Directory.CreateTempSubdirectory().FullName;
        public readonly Game Game;

        /// <param name="scores">Written over highScores.txt before the game loads it.</param>
        public Play(string scores = null)
        {
            foreach (var f in new[] { "map1.txt", "highScores.txt", "highScoresOriginal.txt" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, f), Path.Combine(Dir, f));
            if (scores != null) File.WriteAllText(Path.Combine(Dir, "highScores.txt"), scores);
            Directory.SetCurrentDirectory(Dir);
            Game = new Game();
            keys.Clear();
            Game.RunOneFrame();
        }

        public static T Field<T>(object o, string name, Type type = null) =>
            (T)(type ?? o.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        /// <summary>Plays the intro through to the title screen.</summary>
        public Play ToTitle()
        {
            for (int i = 0; State == State.intro && i < 2000; i++) Game.RunOneFrame();
            return this;
        }

        /// <summary>
        /// Title, main menu, Begin; then the stage spawns nothing and its first bullet line is
        /// cleared, so a test places what it needs.
        /// </summary>
        public static Play Begun()
        {
            var play = new Play().ToTitle();
            play.Press(Keys.N);
            play.Press(Keys.N);
            // Lets the shield raised by the Begin press fade out.
            play.Frames(1);
            play.Game.enemyManager.stage = -1;
            play.Bullets.resetState();
            return play;
        }

        public State State => Field<State>(Game, "currentState");
        public AudioManager Audio => Field<AudioManager>(Game, "audioManager");
        public BulletManager Bullets => Field<BulletManager>(Game, "bulletManager");
        public int Selected => Field<int>(Game.menu, "selectedOption");
        public int Scroll => Field<tileBackground>(Game.backGround, "tileBackground").scroll;

        /// <summary>One Player.update as Game.Update makes it, with the given buttons.</summary>
        public State Step(Player p, KeySet buttons) =>
            p.update(new GameTime(), buttons, Game.backGround, Game.enemyManager.enemyList, Audio, Bullets);

        /// <summary>Runs n frames with the given keys held, then releases them.</summary>
        public void Frames(int n, params Keys[] held)
        {
            keys.Clear();
            keys.AddRange(held);
            for (int i = 0; i < n; i++) Game.RunOneFrame();
            keys.Clear();
        }

        /// <summary>One frame down, one frame up.</summary>
        public void Press(params Keys[] k)
        {
            Frames(1, k);
            Frames(1);
        }

        public void Dispose()
        {
            keys.Clear();
            Game.Dispose();
            // Disposing a Game shuts MonoGame's sound down but leaves it marked as started, so
            // the next Game would find no sound; mark it not started.
            typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            Directory.SetCurrentDirectory(oldDir);
            Directory.Delete(Dir, true);
        }
    }
}
