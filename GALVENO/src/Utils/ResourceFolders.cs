/*
 * Returns the per-user resource folder under the Personal special folder, creating the folder
 * first if it is absent.
 */
using System;
using System.IO;

namespace GALVENO.Utils
{
    public static class ResourceFolders
     {
         public static string UsersResourceFolder()
         {
             string resourceFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Mesopotamia Experiment");
             if (!Directory.Exists(resourceFolder))
             {
                 Directory.CreateDirectory(resourceFolder);
             }
             // The returned path is lower-cased, while creation used the original casing.
             return resourceFolder.ToLower();
         }
     }
}
