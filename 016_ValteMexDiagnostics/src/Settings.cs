/*
 * Gives the fixed file pattern for task files and a default zip path on the current user's
 * desktop, which is rebuilt on each read.
 */
using System;
using System.IO;

namespace ValteMex.Diagnostics
{
    class Settings
    {
        public static string SettingsFilePattern
        {
            get { return "*.diagnostics"; }
        }

        public static string DefaultOutputFile
        {
            get
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                return Path.Combine(folderPath, "CyroVik.zip");
            }
        }
    }
}
