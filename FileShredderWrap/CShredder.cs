using System;
using System.IO;

namespace FileShredderWrap
{
    /// <summary>
    /// Overwrites files in place, pass by pass, and deletes them.
    /// </summary>
    public class CShredder : IDisposable
    {
        private const int BLOCK_SIZE = 1024 * 1024;
        /// <summary>
        /// Pattern byte of each pass; RANDOM_PASS fills the pass with random bytes.
        /// </summary>
        private const int RANDOM_PASS = -1;

        private volatile bool m_stopped;

        /// <summary>
        /// A ready removable drive is CRemovable, a ready fixed drive CHDD. Other drives give null.
        /// </summary>
        public CDriveInfo getAvailableAlgorithms(string drive)
        {
            try
            {
                var info = new DriveInfo(drive);
                if (info.IsReady && info.DriveType == DriveType.Removable)
                {
                    return new CDriveInfo { DriveType = CDriveType.CRemovable };
                }
                if (info.IsReady && info.DriveType == DriveType.Fixed)
                {
                    return new CDriveInfo { DriveType = CDriveType.CHDD };
                }
            }
            catch (Exception)
            {}
            return null;
        }

        /// <summary>
        /// Overwrites the whole file once per pass, flushing each pass to disk, then deletes it.
        /// progress gets the percent done over all passes. True when the file is gone.
        /// </summary>
        public bool shredFile(string path, CAlgorithmType algorithm, Action<double> progress)
        {
            try
            {
                int[] passes = getPasses(algorithm);
                if (passes.Length > 0)
                {
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None))
                    {
                        long length = stream.Length;
                        var buffer = new byte[BLOCK_SIZE];
                        var random = new Random();
                        for (int pass = 0; pass < passes.Length; ++pass)
                        {
                            if (passes[pass] != RANDOM_PASS)
                            {
                                for (int i = 0; i < buffer.Length; ++i)
                                {
                                    buffer[i] = (byte)passes[pass];
                                }
                            }
                            stream.Position = 0;
                            for (long written = 0; written < length; )
                            {
                                if (m_stopped)
                                {
                                    return false;
                                }
                                if (passes[pass] == RANDOM_PASS)
                                {
                                    random.NextBytes(buffer);
                                }
                                int count = (int)Math.Min(buffer.Length, length - written);
                                stream.Write(buffer, 0, count);
                                written += count;
                                progress?.Invoke(100.0 * (pass * length + written) / (passes.Length * length));
                            }
                            stream.Flush(true);
                        }
                    }
                }
                if (m_stopped)
                {
                    return false;
                }
                File.Delete(path);
                progress?.Invoke(100);
            }
            catch (Exception)
            {}
            return !File.Exists(path);
        }

        /// <summary>
        /// A running shredFile gives up at its next block and returns false.
        /// </summary>
        public void stop()
        {
            m_stopped = true;
        }

        public void Dispose()
        {
            stop();
        }

        private static int[] getPasses(CAlgorithmType algorithm)
        {
            switch (algorithm)
            {
                case CAlgorithmType.CZero:
                case CAlgorithmType.CZero1Iteration:
                case CAlgorithmType.CUserPattern:
                case CAlgorithmType.CTest:
                    return new int[1];
                case CAlgorithmType.CZeroOnce:
                    return new[] { 0xFF };
                case CAlgorithmType.CZeroTwice:
                    return new int[2];
                case CAlgorithmType.CZero5Iterations:
                    return new int[3];
                case CAlgorithmType.CZero7Iterations:
                    return new int[7];
                case CAlgorithmType.CZero33Iterations:
                    return new int[35];
                case CAlgorithmType.CGost:
                    return new[] { 0, RANDOM_PASS };
                default:
                    // CNo and CFastShredderTrim only delete.
                    return new int[0];
            }
        }
    }
}
