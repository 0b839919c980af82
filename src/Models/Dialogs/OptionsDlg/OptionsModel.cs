/*
 * Supplies the options dialog with drive information, the algorithms offered per drive type and
 * the stored settings. The algorithm table uses the drive details only for a null check and offers
 * the four overwrite algorithms for removable drives alone. Settings come from a SettingsHolder
 * created here, which reads the settings file once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FileShredder.Core;
using FileShredderWrap;

namespace FileShredder.Models.Dialogs.OptionsDlg
{
    public class OptionsModel
    {
        public OptionsModel(ReadOnlyDictionary<string, CDriveInfo> driveInfos)
        {
            DriveInfos          = driveInfos;
            // DriveInfos must be assigned first, because collectAlgorithms reads it and returns
            // null when it is null.
            Algorithms          = collectAlgorithms();
            m_settingsHolder    = new SettingsHolder();
        }

        public void     saveSettings(Settings settings)
        {
            if(settings != null)
            {
                m_settingsHolder.save(settings);
            }
        }
        public Settings getSettings()
        {
            // Returns the object loaded at construction; saveSettings writes to the file but does
            // not replace this object.
            return m_settingsHolder.Settings;
        }

        private ReadOnlyDictionary<CDriveType, List<CAlgorithmType>>  collectAlgorithms()
        {
            if(DriveInfos == null)
            {
                return null;
            }

            Dictionary<CDriveType, List<CAlgorithmType>>  collectedAlgorithms = new Dictionary<CDriveType, List<CAlgorithmType>>();

            var algs = new List<CAlgorithmType>()
            {
                CAlgorithmType.CZero1Iteration,
                CAlgorithmType.CZero5Iterations,
                CAlgorithmType.CZero7Iterations,
                CAlgorithmType.CZero33Iterations
            };
            collectedAlgorithms.Add(CDriveType.CRemovable, algs);
            return new ReadOnlyDictionary<CDriveType, List<CAlgorithmType>>(collectedAlgorithms);
        }


        public ReadOnlyDictionary<string, CDriveInfo>           DriveInfos      { get; private set; }
        public ReadOnlyDictionary<CDriveType, List<CAlgorithmType>>    Algorithms      { get; private set; }

        private SettingsHolder m_settingsHolder;
    }
}
