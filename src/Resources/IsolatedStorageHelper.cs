/*
 * Collects the isolated-storage operations used by the pages: encoding images to JPEG and loading
 * them back, creating album folders with a Thumb subfolder, listing folders and files, deleting
 * albums and files, and moving files. Every method opens its own user store and disposes it before
 * returning, so no state is shared between calls beyond storage and application settings. The
 * image methods let exceptions propagate, while the rest catch all of them: listings return null,
 * MoveFile returns false, and the others just stop. Video deletions also remove
 * application-settings entries keyed by deleted video files' paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.IO.IsolatedStorage;
using System.IO;
using System.Windows;

namespace Private_Video.Resources
{
    public static class IsolatedStorageHelper
    {
        /// <summary>
        /// Decodes the stream and re-encodes it as a JPEG at the source's own pixel size, with
        /// quality on the 0 to 100 scale SaveJpeg uses; the orientation argument is 0.
        /// </summary>
        public static void SaveImageStream(Stream imageStream, string isoPath, int quality)
        {
            using (var isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.CreateOptions = BitmapCreateOptions.DelayCreation;
                bitmap.SetSource(imageStream);
                // Create truncates an existing file, so no bytes of an older, longer JPEG stay.
                using (var fileStream = isoStore.OpenFile(isoPath, FileMode.Create))
                {
                    if (bitmap != null)
                    {
                        if (fileStream != null)
                        {
                            WriteableBitmap writeableBitmap = new WriteableBitmap(bitmap);
                            writeableBitmap.SaveJpeg(fileStream, bitmap.PixelWidth, bitmap.PixelHeight, 0, quality);
                        }
                    }
                        fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Same encoding as SaveImageStream for an already decoded image; a null bmp still creates
        /// or truncates isoPath, leaving an empty file.
        /// </summary>
        public static void SaveBitmap(BitmapImage bmp, string isoPath, int quality)
        {
            using (var isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (var fileStream = isoStore.OpenFile(isoPath, FileMode.Create))
                {
                    if (bmp != null && fileStream != null)
                    {
                        WriteableBitmap writeableBitmap = new WriteableBitmap(bmp);
                        writeableBitmap.SaveJpeg(fileStream, bmp.PixelWidth, bmp.PixelHeight, 0, quality);
                    }
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Exceptions from opening or decoding are not caught here and reach the caller, unlike the
        /// storage helpers below.
        /// </summary>
        public static BitmapImage GetBitmapImage(string isoPath)
        {
            BitmapImage bmp = null;
            using (var isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Open throws on a missing path rather than leaving an empty file behind.
                using (var fileStream = isoStore.OpenFile(isoPath, FileMode.Open))
                {
                    if (fileStream != null)
                    {
                        bmp = new BitmapImage();
                        bmp.CreateOptions = BitmapCreateOptions.DelayCreation;
                        bmp.SetSource(fileStream);
                    }

                    fileStream.Close();
                }
            }
            return bmp;
        }
        
        /// <summary>
        /// Creates the folder only if absent; any exception is swallowed, so callers get no signal
        /// whether the folder exists afterwards.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    if (!iso.DirectoryExists(path))
                        iso.CreateDirectory(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Creates the album folder under PrivateVideoAlbumRoot and its Thumb subfolder together;
        /// an album folder that already exists is left untouched, even without Thumb.
        /// </summary>
        public static void CreatetLocLibFolder(string folderName)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var sAbsolutePath = (Application.Current as App).PrivateVideoAlbumRoot + @"\" + folderName;
                var sThumbPath = sAbsolutePath + @"\Thumb";
                try
                {
                    if (!iso.DirectoryExists(sAbsolutePath))
                    {
                        iso.CreateDirectory(sAbsolutePath);
                        iso.CreateDirectory(sThumbPath);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns the names matching the pattern, or null on any error, so callers must check for
        /// null before use.
        /// </summary>
        public static string[] GetDirectories(string path)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    return iso.GetDirectoryNames(path);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Lists only the top-level folder names of the store, or null on error.
        /// </summary>
        public static string[] GetDirectories()
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    return iso.GetDirectoryNames();
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same contract as GetDirectories(string), but for file names.
        /// </summary>
        public static string[] GetFileNames(string path)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    return iso.GetFileNames(path);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Lists the top-level file names of the store, or null on error.
        /// </summary>
        public static string[] GetFileNames()
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    return iso.GetFileNames();
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// DeleteDirectory removes only empty folders, so the album is emptied in order: its own
        /// files, the files in Thumb, then Thumb, then the album folder. Any exception stops the
        /// sequence silently, possibly after some files are already deleted.
        /// </summary>
        public static void DeleteAlbum(string albumName)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    var folderName = (Application.Current as App).PrivateVideoAlbumRoot + "/" + albumName;
                    if (iso.DirectoryExists(folderName))
                    {
                        // Names come back without the folder, so each is re-prefixed before
                        // DeleteFile.
                        var sFiles = iso.GetFileNames(folderName + @"/*.*");
                        if (sFiles.Length > 0)
                        {
                            foreach (string value in sFiles)
                                iso.DeleteFile(folderName + @"/" + value);
                        }

                        // Thumb is emptied the same way, because DeleteDirectory below needs it
                        // empty.
                        sFiles = iso.GetFileNames(folderName + @"/Thumb/*.*");
                        if (sFiles.Length > 0)
                        {
                            foreach (string value in sFiles)
                                iso.DeleteFile(folderName + @"/Thumb/" + value);
                        }

                        iso.DeleteDirectory(folderName + @"/Thumb");
                        iso.DeleteDirectory(folderName);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Deletes like DeleteAlbum, and also removes each top-level file's full path as an
        /// ApplicationSettings key, so per-video entries keyed by path go with the files; Thumb
        /// files have no keys removed.
        /// </summary>
        public static void DeleteVideoAlbum(string albumName)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    var folderName = (Application.Current as App).PrivateVideoAlbumRoot + "/" + albumName;
                    if (iso.DirectoryExists(folderName))
                    {
                        var sFiles = iso.GetFileNames(folderName + @"/*.*");
                        if (sFiles.Length > 0)
                        {
                            foreach (string value in sFiles)
                            {
                                iso.DeleteFile(folderName + @"/" + value);
                                IsolatedStorageSettings.ApplicationSettings.Remove(folderName + @"/" + value);
                                // Saving inside the loop persists each removal at once, so if a
                                // later delete throws, keys already removed stay removed.
                                IsolatedStorageSettings.ApplicationSettings.Save();
                            }
                                
                        }

                        sFiles = iso.GetFileNames(folderName + @"/Thumb/*.*");
                        if (sFiles.Length > 0)
                        {
                            foreach (string value in sFiles)
                                iso.DeleteFile(folderName + @"/Thumb/" + value);
                        }

                        iso.DeleteDirectory(folderName + @"/Thumb");
                        iso.DeleteDirectory(folderName);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Deletes one file if it exists; a missing file or any error is ignored.
        /// </summary>
        public static void DeleteFiles(string file)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    if (iso.FileExists(file))
                        iso.DeleteFile(file);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// One try wraps the whole loop, so the first failing delete skips all remaining files.
        /// </summary>
        public static void DeleteFiles(List<string> files)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    foreach (string fileName in files)
                    {
                        if (iso.FileExists(fileName))
                            iso.DeleteFile(fileName);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Also removes and saves the settings key equal to the full path of each deleted .mp4
        /// file; EndsWith is case-sensitive here, so a ".MP4" name keeps its key.
        /// </summary>
        public static void DeleteVideoFiles(List<string> files)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    foreach (string fileName in files)
                    {
                        if (iso.FileExists(fileName))
                        {
                            iso.DeleteFile(fileName);
                            if (fileName.EndsWith(".mp4"))
                            {
                                IsolatedStorageSettings.ApplicationSettings.Remove(fileName);
                                IsolatedStorageSettings.ApplicationSettings.Save();
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns false on any failure instead of throwing; the source file then stays where it was.
        /// </summary>
        public static bool MoveFile(string sourcePath, string destinationPath)
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    // IsolatedStorageFile.MoveFile does not overwrite, so an existing destination
                    // file makes this return false.
                    iso.MoveFile(sourcePath, destinationPath);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
