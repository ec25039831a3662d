/*
 * Implements the file and directory operation interfaces by forwarding each call to
 * System.IO.File, System.IO.Directory or FileInfo, so callers can depend on the interfaces.
 * Exists, Delete and Move appear in both interfaces with the same signature. The public methods
 * serve files and the explicit IDirectoryOps ones serve directories, so which one runs depends on
 * the interface the caller holds. Exceptions from System.IO pass through unchanged, and the class
 * keeps no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using West.Interfaces;
using West.IO;

namespace West.Implementation
{
    /// <summary>
    /// Wraps System.IO.File and System.IO.Directory behind IFileOps and IDirectoryOps. Exists,
    /// Delete and Move act on files through IFileOps and on directories through IDirectoryOps.
    /// </summary>
    public class FileOps : FileOpsBase, IFileOps, IDirectoryOps
    {
        #region IFileOps

        public void Delete(string path)
        {
            System.IO.File.Delete(path);
        }

        public FileAttributes GetAttributes(string path)
        {
            return System.IO.File.GetAttributes(path);
        }

        public DateTime GetCreationTime(string path)
        {
            return System.IO.File.GetCreationTime(path);
        }

        public DateTime GetLastWriteTime(string path)
        {
            return System.IO.File.GetLastWriteTime(path);
        }

        public long GetFileSize(string path)
        {
            // FileInfo.Length throws FileNotFoundException when the file is missing, and also for
            // a directory path.
            return new FileInfo(path).Length;
        }

        public void SetLastWriteTime(string path, DateTime? time = null)
        {
            // A null time means the current local time, which is how the call without a time sets
            // "now".
            System.IO.File.SetLastWriteTime(path, time ?? DateTime.Now);
        }

        public bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }

        /// <summary>
        /// The destination is returned so callers can build the moved object from it. File.Move
        /// here throws if the destination exists and does not create missing folders.
        /// </summary>
        public string Move(string sourceFileName, string destinationFileName)
        {
            System.IO.File.Move(sourceFileName, destinationFileName);
            return destinationFileName;
        }

        public byte[] ReadAllBytes(string path)
        {
            return System.IO.File.ReadAllBytes(path);
        }

        public string[] ReadAllLines(string path)
        {
            return System.IO.File.ReadAllLines(path);
        }

        public string[] ReadAllLines(string path, Encoding encoding)
        {
            return System.IO.File.ReadAllLines(path, encoding);
        }

        public string ReadAllText(string path)
        {
            return System.IO.File.ReadAllText(path);
        }

        public string ReadAllText(string path, Encoding encoding)
        {
            return System.IO.File.ReadAllText(path, encoding);
        }

        /// <summary>
        /// ReadLines is lazy: the file opens when enumeration starts and stays open until it ends,
        /// unlike ReadAllLines.
        /// </summary>
        public IEnumerable<string> ReadLines(string path)
        {
            return System.IO.File.ReadLines(path);
        }

        public IEnumerable<string> ReadLines(string path, Encoding encoding)
        {
            return System.IO.File.ReadLines(path, encoding);
        }

        public void AppendAllText(string path, string data)
        {
            System.IO.File.AppendAllText(path, data);
        }

        public void AppendAllText(string path, string data, Encoding encoding)
        {
            System.IO.File.AppendAllText(path, data, encoding);
        }

        public void WriteAllBytes(string path, byte[] data)
        {
            System.IO.File.WriteAllBytes(path, data);
        }

        public void WriteAllText(string path, string data)
        {
            System.IO.File.WriteAllText(path, data);
        }

        public void WriteAllText(string path, string data, Encoding encoding)
        {
            System.IO.File.WriteAllText(path, data, encoding);
        }

        public Stream Open(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return System.IO.File.Open(path, mode, access, share);
        }

        public Stream OpenRead(string path)
        {
            return System.IO.File.OpenRead(path);
        }

        public Stream OpenWrite(string path)
        {
            return System.IO.File.OpenWrite(path);
        }

        /// <summary>
        /// The parameterless TempFile creates the file itself, while the overload below only picks
        /// a name.
        /// </summary>
        public TempFile GetTemp()
        {
            return new TempFile();
        }

        /// <summary>
        /// A new name in the temp folder with the given extension; the file is not created.
        /// </summary>
        public TempFile GetTemp(string extension)
        {
            // ChangeExtension accepts the extension with or without its leading dot, so "dat" and
            // ".dat" both give a name ending in ".dat". The Guid keeps names from colliding.
            return new TempFile(Path.ChangeExtension(Sys.Path.Combine(Sys.Path.GetTempPath(), Guid.NewGuid().ToString()), extension));
        }

        #endregion

        #region IDirectoryOps

        /// <summary>
        /// This is explicit so that a plain call on FileOps reaches File.Exists. It is reached only
        /// through IDirectoryOps and returns false for a file.
        /// </summary>
        bool IDirectoryOps.Exists(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        public bool IsEmpty(string path)
        {
            // Any stops at the first entry, so a large directory is not listed in full; a missing
            // directory throws DirectoryNotFoundException.
            return !System.IO.Directory.EnumerateFileSystemEntries(path).Any();
        }

        /// <summary>
        /// Each name is combined with path and may hold several levels, as "abc/def" does, because
        /// CreateDirectory creates every missing parent. With no names nothing is created, not even
        /// path.
        /// </summary>
        public void Create(string path, params string[] names)
        {
            foreach (var name in names)
                System.IO.Directory.CreateDirectory(Sys.Path.Combine(path, name));
        }

        /// <summary>
        /// This delete is non-recursive and throws IOException while the directory still holds
        /// anything.
        /// </summary>
        void IDirectoryOps.Delete(string path)
        {
            System.IO.Directory.Delete(path);
        }

        public void Delete(string path, bool recursive)
        {
            System.IO.Directory.Delete(path, recursive);
        }

        /// <summary>
        /// CreateDirectory does nothing when the directory already exists, so Ensure can be called
        /// repeatedly.
        /// </summary>
        public void Ensure(string path)
        {
            System.IO.Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Entries come back as full paths combined with path, files and directories mixed, in no
        /// guaranteed order.
        /// </summary>
        public string[] GetFilesAndDirectories(string path)
        {
            return System.IO.Directory.GetFileSystemEntries(path);
        }

        public string[] GetFilesAndDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return System.IO.Directory.GetFileSystemEntries(path, searchPattern, searchOption);
        }

        public string[] GetDirectories(string path)
        {
            return System.IO.Directory.GetDirectories(path);
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return System.IO.Directory.GetDirectories(path, searchPattern);
        }

        public string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return System.IO.Directory.GetDirectories(path, searchPattern, searchOption);
        }

        public string[] GetFiles(string path)
        {
            return System.IO.Directory.GetFiles(path);
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return System.IO.Directory.GetFiles(path, searchPattern);
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return System.IO.Directory.GetFiles(path, searchPattern, searchOption);
        }

        /// <summary>
        /// Explicit like Exists and Delete above; Directory.Move fails if the destination already
        /// exists.
        /// </summary>
        string IDirectoryOps.Move(string sourcePath, string destinationPath)
        {
            System.IO.Directory.Move(sourcePath, destinationPath);
            return destinationPath;
        }

        #endregion
    }
}
