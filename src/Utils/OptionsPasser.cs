using System;
using System.IO;

namespace FileShredder.Utils
{
    public static class OptionsPasser
    {
        /// <summary>
        /// FileShredder.ini in the user's local application-data folder.
        /// </summary>
        public static string getSettingsPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FileShredder.ini");
        }
    }
}
