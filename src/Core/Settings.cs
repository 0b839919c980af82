/*
 * Holds the wiping algorithm chosen for each drive type and is serialised as a data contract. The
 * parameterless constructor fills in defaults for removable, SSD, flash and HDD drives, and
 * SettingsHolder starts from these before applying stored values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FileShredderWrap;

namespace FileShredder.Core
{
    [DataContract]
    public class Settings
    {
        public Settings()
        {
            SelectedAlgorithms = new Dictionary<CDriveType, CAlgorithmType>();

            SelectedAlgorithms.Add(CDriveType.CRemovable, CAlgorithmType.CZero1Iteration);
            SelectedAlgorithms.Add(CDriveType.CSSD, CAlgorithmType.CFastShredderTrim);
            SelectedAlgorithms.Add(CDriveType.CFlashDisk, CAlgorithmType.CGost);
            SelectedAlgorithms.Add(CDriveType.CHDD, CAlgorithmType.CZero);
        }

        public Settings(Dictionary<CDriveType, CAlgorithmType> selectedAlgorithms)
        {
            // The dictionary is stored as given, so later edits made by the caller show through.
            SelectedAlgorithms = selectedAlgorithms;
        }

        [DataMember]
        public Dictionary<CDriveType, CAlgorithmType> SelectedAlgorithms { get; set; }
    }
}
