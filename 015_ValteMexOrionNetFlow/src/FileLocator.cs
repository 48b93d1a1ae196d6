/*
 * Resolves a file name to the path of an existing file, throwing ApplicationException when none is
 * found. A name containing a backslash is taken as a full path and used as is; a bare name is
 * looked up beside the executing assembly and then one directory above it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;


namespace ValteMex.Orion.NetFlow
{
    internal static class FileLocator
    {
        public static string CheckFilePath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("file name is empty", "fileName");
            }

            if (fileName.Contains("\\")) // Absolute path, use it.
            {
                if (!File.Exists(fileName))
                {
                    throw new ApplicationException("file not found"); ;
                }

                return fileName;
            }
            else
            {
                string shortDatabasePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Two passes: for an assembly in C:\app\bin the probes are C:\app\bin\name, then
                // C:\app\name.
                for (int i = 0; i < 2; i++)
                {
                    if (File.Exists(Path.Combine(shortDatabasePath, fileName))) // Need to sift back 2
                    {
                        return (Path.Combine(shortDatabasePath, fileName));
                    }
                    shortDatabasePath = shortDatabasePath.Substring(0, shortDatabasePath.LastIndexOf("\\"));
                }

                throw new ApplicationException("file not found"); ;
            }
        }
    }
}
