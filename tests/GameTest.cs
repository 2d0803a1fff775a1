/*
 * Base class for the game tests. Each test object sends console output to a buffer, loads a fresh
 * World and calls Engine.Run(1), then drives the world through text commands given to Program.Run.
 * Output() returns and clears what was printed, Play() steps through the shared playthrough script
 * up to a named marker, and Dispose puts the console back. Tests run one at a time because
 * Console.SetOut changes the writer for the whole process.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The host's world, loaded afresh for each test, played with the host's own commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();
        /// <summary>
        /// Each test object reads the script anew, so _line starts at zero and Play always begins
        /// at the script's first line.
        /// </summary>
        private readonly string[] _playthrough = File.ReadAllLines(FindPlaythrough());
        private int _line;

        protected readonly World World;

        protected GameTest()
        {
            // The redirect happens before World.Load, so anything printed while loading also lands
            // in the buffer.
            Console.SetOut(_output);
            World = World.Load();
            Engine.Run(1);
        }

        public void Dispose() => Console.SetOut(_console);

        /// <summary>What the game printed since the last call.</summary>
        protected string Output()
        {
            var text = _output.ToString();
            _output.GetStringBuilder().Clear();
            return text;
        }

        protected void Do(params string[] commands)
        {
            foreach (var command in commands)
                Program.Run(World, command);
        }

        protected void StartGame() => Do("click Start", "key Return");

        protected void Walk(string axis, float value, int frames) => Do($"axis {axis} {value}", $"wait {frames}", $"axis {axis} 0");

        /// <summary>Plays host/playthrough.txt on from where it stopped, up to the comment given.</summary>
        protected void Play(string until)
        {
            // Runs every line before the exact line "# " + until, then skips that marker line. A
            // marker that is never found runs past the end of the array and throws.
            while (_playthrough[_line] != "# " + until)
                Do(_playthrough[_line++]);
            _line++;
        }

        protected T Get<T>() => World.Context.Container.Resolve<T>();

        protected static string Text(Component owner, string field) => owner.Get<TMP_Text>(field).text;

        protected string[] CompassIcons()
        {
            var bar = World.Compass.Get<RectTransform>("_bar");
            return Enumerable.Range(0, bar.childCount).Select(i => bar.GetChild(i).name).ToArray();
        }

        private static string FindPlaythrough()
        {
            var directory = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs parent directories from the test binaries until one of them holds
            // host/playthrough.txt.
            while (!File.Exists(Path.Combine(directory.FullName, "host", "playthrough.txt")))
                directory = directory.Parent;
            return Path.Combine(directory.FullName, "host", "playthrough.txt");
        }
    }
}
