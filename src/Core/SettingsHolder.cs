/*
 * Loads and saves the per-drive algorithm choices in a Windows private-profile file, under one
 * section. Each key is the numeric drive type and its value is the numeric algorithm. The file
 * path is read on every construction into a static field shared by all instances, and Settings
 * keeps the object loaded at that moment.
 */
using System;
using System.Collections.Generic;

using FileShredder.Utils;
using FileShredderWrap;

using System.Text;

namespace FileShredder.Core
{
    public class SettingsHolder
    {
        private static string SETTINGS_FILE_PATH;
        private static string SETTINGS_SECTION_NAME = "Shredder";
        private static int    SETTINGS_ALGORITHM_NAME_MAX_LENGTH = 100;


        public SettingsHolder()
        {
            SETTINGS_FILE_PATH = OptionsPasser.getSettingsPath();
            Settings           = load();
        }

        public void save(Settings settings)
        {
            // With no path or no settings, nothing is written and no error is reported.
            if(SETTINGS_FILE_PATH == null || SETTINGS_FILE_PATH.Length == 0 || settings == null)
            {
                return;
            }

            try
            {
                foreach (var item in settings.SelectedAlgorithms)
                {
                    string driveType = ((int)item.Key).ToString();
                    string algorithm = ((int)item.Value).ToString();
                    // Entries are written one at a time, so a failure part way through leaves the
                    // earlier keys written, and the empty catch swallows it.
                    Win32.WritePrivateProfileString(SETTINGS_SECTION_NAME, driveType, algorithm, SETTINGS_FILE_PATH);
                }
            }
            catch
            {}
        }


        public Settings Settings { get; }





        /// <summary>
        /// Starts from the defaults and overrides each drive type that has an entry. A missing
        /// entry keeps its default; one that fails to parse ends the reading there.
        /// </summary>
        private Settings load()
        {
            Settings result = new Settings();
            try
            {
                // The loop runs over a copy of the keys because its body assigns into the same
                // dictionary; only the default drive types are read, so any other keys in the file
                // are ignored.
                foreach (CDriveType driveType in new List<CDriveType>(result.SelectedAlgorithms.Keys))
                {
                    StringBuilder    algorithm = new StringBuilder(SETTINGS_ALGORITHM_NAME_MAX_LENGTH);
                    // A missing key yields the empty default and a count of 0, which keeps the
                    // default; the buffer holds at most 100 characters.
                    if (Win32.GetPrivateProfileString(SETTINGS_SECTION_NAME, ((int)driveType).ToString(), "", algorithm, SETTINGS_ALGORITHM_NAME_MAX_LENGTH, SETTINGS_FILE_PATH) > 0)
                    {
                        result.SelectedAlgorithms[driveType] = (CAlgorithmType)Int32.Parse(algorithm.ToString());
                    }
                }
            }
            catch{}
            return result;
        }
    }
}
