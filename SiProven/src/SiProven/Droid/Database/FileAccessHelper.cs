/*
 * Builds the file paths the app uses for its database and files. On Android versions before Q the
 * storage root is the shared external storage root; on Q and later it is the first app-specific
 * external files folder. GetDirectory appends a SiProVen folder and a subfolder for the requested
 * type, creating it if needed, and the Get…FilePath helpers join a file name onto it. The database
 * file alone lives in the personal folder instead.
 */
using Android.OS;

using Android.Support.V4.Content;

using SiProven.Droid;

using System;
using System.IO;

namespace SiProven.Droid.Database
{
	public class FileAccessHelper
	{
        /// <summary>
        /// Tipos de Directorios disponibles
        /// </summary>
        public enum Directory
		{
			Downloads,
			Home,
			Signatures,
			Sent
		}

		/// <summary>
		/// Index 0 of the returned array is the primary external storage volume for this app.
		/// </summary>
		private static String ExternalDirectory1011 => 
			ContextCompat
			.GetExternalFilesDirs(SiProVen.Current.ApplicationContext, null)[0].AbsolutePath;

		public static string ExternalDirectory => Build.VERSION.SdkInt < BuildVersionCodes.Q ? Android.OS.Environment.ExternalStorageDirectory.AbsolutePath : ExternalDirectory1011;

		public static string GetLocalFilePath(string filename)
		{
			return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename);
		}

		public static string GetDirectory(Directory type)
		{
			// Home and Sent have no case here, so they resolve to the SiProVen folder itself.
			string assignedDirectory = type switch
			{
				Directory.Downloads => "/Downloads/",                
                Directory.Signatures => "/Signatures/",
                _ => string.Empty,
            };
            // Plain concatenation is used, so the result always ends with a slash.
            var baseDir = ExternalDirectory + "/SiProVen/" + assignedDirectory;
			if (!System.IO.Directory.Exists(baseDir))
			{
				System.IO.Directory.CreateDirectory(baseDir);
			}
			return baseDir;
		}

		public static string GetHomeFilePath(string filename)
		{
			return Path.Combine(GetDirectory(Directory.Home), filename);
		}

		public static string GetDownLoadFilePath(string filename)
		{
			return Path.Combine(GetDirectory(Directory.Downloads), filename);
		}

		public static string GetSignatureFilePath(string filename)
		{
			return Path.Combine(GetDirectory(Directory.Signatures), filename);
		}

		public static string GetSentFilePath(string filename)
		{
			return Path.Combine(GetDirectory(Directory.Sent), filename);
		}
    }
}
