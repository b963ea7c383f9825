using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SparkDotNetCore.Tests
{
    /// <summary>
    /// The models the tests detect and render: the example's round brilliant, and plain ones
    /// written on the spot.
    /// </summary>
    internal static class Models
    {
        public static string Round => Path.Combine(AppContext.BaseDirectory, "round.obj");

        /// <summary>
        /// Writes a model of vertices alone: a girdle ring of the given count at z 0, of radius 1
        /// and stretched along x, a small table at z 1 and a culet at z -2.
        /// </summary>
        public static string Write(double stretch, int girdle)
        {
            var text = new StringBuilder("v 0.5 0 1\nv -0.5 0 1\nv 0 0.5 1\nv 0 -0.5 1\nv 0 0 -2\n");
            for (var i = 0; i < girdle; i++)
            {
                var angle = 2 * Math.PI * i / girdle;
                text.Append(FormattableString.Invariant($"v {stretch * Math.Cos(angle)} {Math.Sin(angle)} 0\n"));
            }
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text.ToString());
            return path;
        }

        /// <summary>Makes a named pipe to stand as a model, for a run that waits on its reader.</summary>
        public static string Fifo()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Process.Start("mkfifo", path).WaitForExit();
            return path;
        }
    }
}
