/*
 * Wraps a file path string in a value type that converts to and from string, so it can stand
 * wherever a path is expected, and passes the stored path to Sys.File or Sys.Path on every member
 * call, so nothing is cached and each property read queries afresh. TempDirectory and TempFile
 * bind a path to IDisposable so that a using block removes the directory or file at its end,
 * swallowing any error, and then clear the path. SpecialFolderCollection holds no state and looks
 * up each Environment.SpecialFolder path on every read.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace West.IO
{
    /// <summary>
    /// Lightweight, implicitly castable struct representing a path to a file.
    /// </summary>
    public struct File
    {
        #region Fields

        /// <summary>
        /// Null for default(File) or for a File built from a null string; IsNull, Equals and
        /// GetHashCode all handle that case.
        /// </summary>
        private readonly string _path;

        #endregion

        public static File CurrentExecutable
        {
            get
            {
                // The Process object is disposed once FileName has been read; the returned string
                // becomes a File through the implicit conversion below.
                using (var process = Process.GetCurrentProcess())
                    return process.MainModule.FileName;
            }
        }

        public static File Temp
        {
            // Each read makes a fresh call and nothing here tracks or deletes the result, unlike
            // TempFile, which deletes on Dispose.
            get { return Sys.Path.GetTempFileName(); }
        }

        public static File Get(string file)
        {
            return new File(file);
        }

        public File(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Plain concatenation with no separator added: "a/b" + ".bak" gives "a/b.bak". A default
        /// File adds to a null path, so the result is just the text, since C# concatenation treats
        /// null as empty.
        /// </summary>
        public static File operator +(File file, [NotNull] string text)
        {
            if (text == null) throw new ArgumentNullException("text");
            return new File(file._path + text);
        }

        /// <summary>
        /// Returns null for a default File, so callers converting to string must expect null.
        /// </summary>
        public static implicit operator string(File f)
        {
            return f._path;
        }

        public static implicit operator File(string f)
        {
            return new File(f);
        }

        public DateTime CreationTime
        {
            get { return Sys.File.GetCreationTime(_path); }
        }

        public bool IsNull
        {
            get { return _path == null; }
        }

        public DateTime LastWriteTime
        {
            get { return Sys.File.GetLastWriteTime(_path); }
            set { Sys.File.SetLastWriteTime(_path, value); }
        }

        public bool Exists
        {
            get { return Sys.File.Exists(_path); }
        }

        /// <summary>
        /// Gets the file's extension.
        /// </summary>
        public string Extension
        {
            get { return Sys.Path.GetExtension(_path); }
        }

        public Directory Directory
        {
            // The directory-name string becomes a Directory through that type's conversion from
            // string.
            get { return Sys.Path.GetDirectoryName(_path); }
        }

        /// <summary>
        /// Gets the file's name, including the extension.
        /// </summary>
        public string Filename
        {
            get { return Sys.Path.GetFileName(_path); }
        }

        /// <summary>
        /// Gets the file's name, excluding the extension.
        /// </summary>
        public string FilenameWithoutExtension
        {
            get { return Sys.Path.GetFileNameWithoutExtension(_path); }
        }

        public long Size 
        {
            get { return Sys.File.GetFileSize(_path); }
        }

        public void Delete()
        {
            Sys.File.Delete(_path);
        }

        /// <summary>
        /// Moves the file to the specified destination, and returns it's new location.
        /// </summary>
        /// <param name="destination">File to move the file to.</param>
        /// <returns>The new location of the file.</returns>
        public File Move(File destination)
        {
            // The destination converts to a string for the call, and the returned path converts
            // back to a File.
            return Sys.File.Move(_path, destination);
        }

        /// <summary>
        /// Moves the file to the specified destination, and returns it's new location.
        /// </summary>
        /// <param name="destination">Directory to move the file to.</param>
        /// <returns>The new location of the file.</returns>
        public File Move(Directory destination)
        {
            // Builds the target path inside the directory from this file's own name, so the name
            // is kept.
            return Sys.File.Move(_path, destination.File(Filename));
        }

        public Stream Open(FileMode mode, FileAccess access, FileShare share)
        {
            return Sys.File.Open(_path, mode, access, share);
        }

        public Stream OpenRead()
        {
            return Sys.File.OpenRead(_path);
        }

        /// <summary>
        /// The stream is disposed when fn returns or throws, so fn must not keep it or hand it on.
        /// </summary>
        public void Read([NotNull] Action<Stream> fn)
        {
            if (fn == null) throw new ArgumentNullException("fn");
            using (var stream = OpenRead())
            {
                fn(stream);
            }
        }

        /// <summary>
        /// fn's result is taken before the stream is disposed; a lazily evaluated result that reads
        /// the stream later would find it closed.
        /// </summary>
        public T Read<T>([NotNull] Func<Stream, T> fn)
        {
            if (fn == null) throw new ArgumentNullException("fn");
            using (var stream = OpenRead())
            {
                return fn(stream);
            }
        }

        public Stream OpenWrite()
        {
            return Sys.File.OpenWrite(_path);
        }

        /// <summary>
        /// As with Read, the stream lives only for the call to fn.
        /// </summary>
        public void Write([NotNull] Action<Stream> fn)
        {
            if (fn == null) throw new ArgumentNullException("fn");
            using (var stream = OpenWrite())
            {
                fn(stream);
            }
        }

        public void AppendAllText(string text)
        {
            Sys.File.AppendAllText(_path, text);
        }

        public void AppendAllText(string text, Encoding encoding)
        {
            Sys.File.AppendAllText(_path, text, encoding);
        }

        public byte[] ReadAllBytes()
        {
            return Sys.File.ReadAllBytes(_path);
        }

        public string[] ReadAllLines()
        {
            return Sys.File.ReadAllLines(_path);
        }

        public string[] ReadAllLines(Encoding encoding)
        {
            return Sys.File.ReadAllLines(_path, encoding);
        }

        public string ReadAllText()
        {
            return Sys.File.ReadAllText(_path);
        }

        public string ReadAllText(Encoding encoding)
        {
            return Sys.File.ReadAllText(_path, encoding);
        }

        public IEnumerable<string> ReadLines()
        {
            return Sys.File.ReadLines(_path);
        }

        public IEnumerable<string> ReadLines(Encoding encoding)
        {
            return Sys.File.ReadLines(_path, encoding);
        }

        public void WriteAllBytes(byte[] bytes)
        {
            Sys.File.WriteAllBytes(_path, bytes);
        }

        public void WriteAllText(string text)
        {
            Sys.File.WriteAllText(_path, text);
        }

        public void WriteAllText(string text, Encoding encoding)
        {
            Sys.File.WriteAllText(_path, text, encoding);
        }

        /// <summary>
        /// Two Files compare their paths ordinally, and two null paths count as equal. Any other
        /// object is compared with the raw path, so new File("a").Equals("a") is true, while a File
        /// with a null path never equals a non-File.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is File)
            {
                return string.Equals(_path, ((File)obj)._path);
            }
            return _path != null && _path.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Gives 0 for a null path, matching Equals, which treats two null paths as equal.
            return _path == null ? 0 : _path.GetHashCode();
        }

        public override string ToString()
        {
            return _path;
        }
    }

    public struct SpecialFolderCollection
    {
        private Directory Get(Environment.SpecialFolder folder)
        {
            // The returned string becomes a Directory through that type's conversion from string.
            return Environment.GetFolderPath(folder);
        }

        public Directory ApplicationData
        {
            get { return Get(Environment.SpecialFolder.ApplicationData); }
        }

        public Directory LocalApplicationData
        {
            get { return Get(Environment.SpecialFolder.LocalApplicationData); }
        }

        public Directory Desktop
        {
            get { return Get(Environment.SpecialFolder.Desktop); }
        }

        public Directory ProgramFiles
        {
            get { return Get(Environment.SpecialFolder.ProgramFiles); }
        }

        public Directory ProgramFilesX86
        {
            get { return Get(Environment.SpecialFolder.ProgramFilesX86); }
        }
    }

    /// <summary>
    /// Owns the directory it wraps: Dispose deletes it and everything in it, if it still exists.
    /// </summary>
    public class TempDirectory : IDisposable
    {
        #region Fields

        private Directory _path;

        #endregion

        public Directory Directory
        {
            get { return _path; }
        }

        #region Methods

        public TempDirectory(Directory path)
        {
            this._path = path;
        }

        public void Dispose()
        {
            // Any error from the existence check or the recursive delete is swallowed, so Dispose
            // never throws.
            try
            {
                if (_path.Exists)
                {
                    _path.DeleteRecursive();
                }
            }
            catch (Exception)
            {
            }
            // Runs even when deletion failed, so after Dispose the object no longer refers to the
            // directory.
            _path = (string)null;
        }

        #endregion

        public override string ToString()
        {
            return _path;
        }

        public static implicit operator string(TempDirectory tmpdir)
        {
            return tmpdir._path;
        }

        public static implicit operator Directory(TempDirectory tmpdir)
        {
            return tmpdir._path;
        }

        /// <summary>
        /// Any Directory assigned to a TempDirectory variable becomes owned by it and is deleted
        /// when that object is disposed.
        /// </summary>
        public static implicit operator TempDirectory(Directory dir)
        {
            return new TempDirectory(dir);
        }
    }

    public class TempFile : IDisposable
    {
        #region Fields

        private string _path;

        #endregion

        /// <summary>
        /// Read only inside Dispose, so it may be changed at any point before then; true leaves the
        /// file in place.
        /// </summary>
        public bool DoNotDelete { get; set; }

        public File File
        {
            // Goes through the File conversion below, so after Dispose this gives a File with a
            // null path.
            get { return this; }
        }

        #region Methods

        /// <summary>
        /// The path comes from Sys.Path.GetTempFileName, and the file at that path is deleted on
        /// Dispose.
        /// </summary>
        public TempFile()
            : this(Sys.Path.GetTempFileName())
        {
        }

        public TempFile([NotNull] string path)
            : this(path, false)
        {
        }

        public TempFile([NotNull] string path, bool doNotDelete)
        {
            // The string conversion below also runs this check, so converting a null string throws
            // ArgumentNullException.
            if (path == null) throw new ArgumentNullException("path");
            _path = path;
            DoNotDelete = doNotDelete;
        }

        public void Dispose()
        {
            try
            {
                // A second Dispose passes the null path to the existence check; any exception from
                // that is caught below.
                if (!DoNotDelete && Sys.File.Exists(_path))
                {
                    Sys.File.Delete(_path);
                }
            }
            catch (Exception)
            {
                // we don't want to thow exceptions in dispose
            }
            // Afterwards ToString and both conversions yield a null path.
            _path = null;
        }

        #endregion

        public override string ToString()
        {
            return _path;
        }

        //// implicit converters to string path and to File

        public static implicit operator TempFile(string path)
        {
            // Wrapping a path this way makes the file at that path subject to deletion when the
            // TempFile is disposed.
            return new TempFile(path);
        }

        public static implicit operator string(TempFile file)
        {
            return file._path;
        }

        public static implicit operator File(TempFile file)
        {
            return new File(file._path);
        }
    }
}
