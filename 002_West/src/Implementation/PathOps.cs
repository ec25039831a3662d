/*
 * Implements IPathOps on top of System.IO.Path, with a shared Instance for callers that need no
 * substitute. The set of invalid characters is computed once in the constructor. The temp-file
 * methods are virtual, so a derived class may override them.
 */
using System.IO;
using System.Linq;
using West.Interfaces;

namespace West.Implementation
{
    public class PathOps : IPathOps
    {
        public static readonly PathOps Instance = new PathOps();

        public PathOps()
        {
            // Union removes characters that appear in both lists. Sorting gives a stable order.
            InvalidChars = Path.GetInvalidFileNameChars()
                               .Union(Path.GetInvalidPathChars())
                               .OrderBy(x => x)
                               .ToArray();
        }

        public char[] InvalidChars { get; private set; }

        /// <summary>
        /// Path.Combine is applied to each name in turn. With names "b" and "c", path "a" becomes
        /// a, then a/b, then a/b/c using the platform separator. A rooted name replaces everything
        /// combined before it. With no names, path comes back unchanged.
        /// </summary>
        public string Combine(string path, params string[] names)
        {
            foreach (var name in names)
                path = Path.Combine(path, name);
            return path;
        }

        public bool ContainsInvalidChars(string text)
        {
            // Null or empty text returns false, since it holds no characters.
            return !string.IsNullOrEmpty(text) && text.IndexOfAny(InvalidChars) >= 0;
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        public virtual string GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        public virtual string GetTempPath()
        {
            return Path.GetTempPath();
        }
    }
}
