/*
 * Returns the experiment's folder under the user's Documents folder and creates it on first use;
 * the path is lowercased and ends in a backslash, so file names can be appended directly.
 */
using System;
using System.IO;
using System.Windows;
namespace GALVENO
{
    public static class ResourceFolders
    {
        public static string UsersResourceFolder()
        {
            string resourceFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Mesopotamia Experiment\";
            if (!Directory.Exists(resourceFolder))
            {
                Directory.CreateDirectory(resourceFolder);
            }
            return resourceFolder.ToLower();
        }

    }
}
