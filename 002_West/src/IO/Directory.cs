/*
 * Wraps a path string in a struct that converts implicitly to and from string, so methods taking
 * either accept both. The default value holds a null path, which IsNull reports. The / and +
 * operators build new paths from a base. File system work goes through Sys.Path, Sys.Directory and
 * Sys.File. Equality compares the path text exactly, with case counting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using SysDirectory = System.IO.Directory;

namespace West.IO
{
    public struct Directory
    {
        public static SpecialFolderCollection SpecialFolders;

        private readonly string _path;

        #region Static members

        /// <summary>
        /// The string returned is turned into a Directory through the implicit conversion.
        /// </summary>
        public static Directory Current { get { return System.Environment.CurrentDirectory; } }
        public static Directory Start { get { return West.IO.File.CurrentExecutable.Directory; } }
        public static Directory Temp { get { return Sys.Path.GetTempPath(); } }

        public static Directory GetNewTempDirectory()
        {
            // Path.GetTempFileName creates an empty temporary file. The directory is named after
            // that file with ".d" appended and is created next to it, so the file stays on disk as
            // well.
            var result = new Directory(Path.GetTempFileName() + ".d");
            result.EnsureCreated();
            return result;
        }

        public static Directory Get([NotNull] string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            return new Directory(path);
        }

        #endregion

        public Directory(string path)
        {
            _path = path;
        }

        /// <summary>
        /// / joins through Sys.Path.Combine, while + glues text on with no separator. For example,
        /// a directory "logs" plus "_old" gives "logs_old".
        /// </summary>
        public static Directory operator /(Directory parent, [NotNull] string child)
        {
            return new Directory(Sys.Path.Combine(parent, child));
        }

        public static Directory operator +(Directory dir, [NotNull] string text)
        {
            return new Directory(dir._path + text);
        }

        /// <summary>
        /// A default Directory converts to null.
        /// </summary>
        public static implicit operator string(Directory d)
        {
            return d._path;
        }

        public static implicit operator Directory(string path)
        {
            return new Directory(path);
        }

        public bool IsNull
        {
            get { return _path == null; }
        }

        public string Name
        {
            get { return Sys.Path.GetFileName(_path); }
        }

        public void Delete()
        {
            Sys.Directory.Delete(_path);
        }

        public void DeleteRecursive()
        {
            Sys.Directory.Delete(_path, true);
        }

        public Directory Move(Directory destination)
        {
            return Sys.Directory.Move(this, destination);
        }

        /// <summary>
        /// The file keeps its own name and moves into this directory.
        /// </summary>
        public void MoveHere(File file)
        {
            Sys.File.Move(file, this.File(file.Filename));
        }

        public void EnsureCreated()
        {
            Sys.Directory.Ensure(_path);
        }

        public bool Exists
        {
            get
            {
                return Sys.Directory.Exists(_path);
            }
        }

        public IEnumerable<Directory> GetDirectories()
        {
            return Sys.Directory.GetDirectories(_path).Select(Get);
        }

        public IEnumerable<Directory> GetDirectories(string searchPattern)
        {
            return Sys.Directory.GetDirectories(_path, searchPattern).Select(Get);
        }

        public IEnumerable< Directory> GetDirectories(string searchPattern, SearchOption searchOption)
        {
            return Sys.Directory.GetDirectories(_path, searchPattern, searchOption).Select(Get);
        }

        public IEnumerable< File> GetFiles()
        {
            return Sys.Directory.GetFiles(_path).Select(West.IO.File.Get);
        }

        public IEnumerable< File> GetFiles(string searchPattern)
        {
            return Sys.Directory.GetFiles(_path, searchPattern).Select(West.IO.File.Get);
        }

        public File File(string filename)
        {
            return new File(Sys.Path.Combine(_path, filename));
        }

        public File File(params object[] parts)
        {
            // The parts are joined with an empty separator and the result is used as the filename
            // inside this directory.
            return File(parts.StringJoin(""));
        }

        public Directory Parent
        {
            get
            {
                var p = Sys.Path.GetDirectoryName(_path);
                // A null or empty directory name from Sys.Path, such as for a root or a bare name,
                // throws here instead of giving a Directory with an empty path.
                if (string.IsNullOrEmpty(p))
                    throw new InvalidOperationException("Path does not contain directory information.");
                return p;
            }
        }

        public override string ToString()
        {
            return _path;
        }

        public override int GetHashCode()
        {
            // A null path hashes to 0, which matches Equals treating two null-path values as
            // equal.
            return _path == null ? 0 : _path.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is Directory)
                return _path == ((Directory)obj)._path;
            // A Directory also equals a string with exactly the same text. A null path equals no
            // string.
            return _path != null && _path.Equals(obj);
        }
    }
}
