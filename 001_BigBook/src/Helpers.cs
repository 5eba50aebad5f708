using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace BigBook
{
    public static class Helpers
    {
        /// <summary>
        /// The folder of this user's own files (the usage log, downloaded books); made when missing.
        /// </summary>
        public static string UserDataFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BigBook");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static bool PathExists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// Asks the user for a file with one of the given extensions; empty when cancelled.
        /// </summary>
        public static string GetOpenFilePath(string[] extensions)
        {
            string patterns = string.Join(";", extensions.Select(x => "*." + x));
            OpenFileDialog dialog = new OpenFileDialog { Filter = patterns + "|" + patterns };
            if (dialog.ShowDialog() == true)
            {
                return dialog.FileName;
            }
            return "";
        }
    }
}
