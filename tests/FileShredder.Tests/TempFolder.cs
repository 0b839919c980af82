/*
 * Gives each test instance its own empty folder under the system temp path, with helpers to fill
 * it; xUnit calls Dispose after each test, which deletes the folder with everything in it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace FileShredder.Tests
{
    /// <summary>
    /// A temporary folder for one test, removed afterwards.
    /// </summary>
    public class TempFolder : IDisposable
    {
        /// <summary>
        /// GetRandomFileName gives a fresh name, so repeated or parallel runs don't share a folder.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        /// <summary>
        /// name may contain subfolders, such as "folder/sub/c.txt", which are created first; the
        /// file holds size bytes of 0xAB, 100 by default.
        /// </summary>
        public string CreateFile(string name, int size = 100)
        {
            string path = System.IO.Path.Combine(Path, name);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, Enumerable.Repeat((byte)0xAB, size).ToArray());
            return path;
        }

        public string CreateFolder(string name)
        {
            return Directory.CreateDirectory(System.IO.Path.Combine(Path, name)).FullName;
        }

        /// <summary>
        /// Polls until condition returns true or 20 seconds pass; false means the wait timed out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(20));
        }

        public void Dispose()
        {
            if (Directory.Exists(Path))
            {
                Directory.Delete(Path, true);
            }
        }
    }
}
