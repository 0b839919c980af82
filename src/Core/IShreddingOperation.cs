/*
 * Contract for one shredding run: start it with a method per drive type, stop it, read its counts
 * and receive progress and finish events.
 */
using System;
using System.Collections.Generic;
using FileShredderWrap;

namespace FileShredder.Core
{
    public interface IShreddingOperation : IDisposable
    {
        int ItemsForRemovingCount { get; }
        int FailedItems { get; }

        event Action<ShreddingStateChange> StatusChanged;
        event Action ShreddingFinished;

        void start(Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms);
        void stop();
    }
}
