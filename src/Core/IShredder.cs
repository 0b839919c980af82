/*
 * Contract for reading drive information and building a shredding operation from items grouped by
 * drive key.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FileShredderWrap;

namespace FileShredder.Core
{
    public interface IShredder
    {
        IShreddingOperation getShreddingOperation(Dictionary<string, ItemsForShredding> items);
        ReadOnlyDictionary<string, CDriveInfo> getDrivesInfo();
    }
}
