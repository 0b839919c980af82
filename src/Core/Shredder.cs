/*
 * Builds shredding operations and reports which wiping algorithms each mounted drive supports.
 * getShreddingOperation keeps the requested items and hands them to ShreddingOperation along with
 * a new native shredder wrapper and a fresh drive scan. The scan is redone on every call rather
 * than cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using FileShredderWrap;

namespace FileShredder.Core
{
    public class Shredder : IShredder
    {
        private Dictionary<string, ItemsForShredding> m_items;

        public IShreddingOperation getShreddingOperation(Dictionary<string, ItemsForShredding> items)
        {
            m_items = items;
            // Null items give a null operation rather than an exception.
            return m_items != null ? new ShreddingOperation(new CShredder(), m_items, getDrivesInfo()) : null;
        }

        public ReadOnlyDictionary<string, CDriveInfo> getDrivesInfo()
        {
            return collectAvailableDriveAlgorithms();
        }

        private ReadOnlyDictionary<string, CDriveInfo> collectAvailableDriveAlgorithms()
        {
            Dictionary<string, CDriveInfo> availableAlgorithms = new Dictionary<string, CDriveInfo>();
            using (CShredder shredder = new CShredder())
            {
                DriveInfo [] allDrives                  = null;
                CDriveInfo   filledDrive                = null;
                try
                {
                    // If the drive list cannot be read, the whole result is null instead of an
                    // empty dictionary.
                    allDrives                           = DriveInfo.GetDrives();
                }
                catch
                {
                    return null;
                }
                foreach (var drive in allDrives)
                {
                    // Keys are lower-cased root paths such as c:\, so lookups must use the same
                    // form; drives for which the wrapper returns no info are left out.
                    string driveName = drive.RootDirectory.FullName.ToLower();
                    if (driveName.Length == 0)
                    {
                        continue;
                    }
                    filledDrive = shredder.getAvailableAlgorithms(driveName);
                    if (availableAlgorithms != null && filledDrive != null)
                    {
                        availableAlgorithms.Add(driveName, filledDrive);
                    }
                }
            }
            return new ReadOnlyDictionary<string, CDriveInfo>(availableAlgorithms);
        }
    }
}
