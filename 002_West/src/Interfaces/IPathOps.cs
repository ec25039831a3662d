/*
 * Path string operations behind an interface. Sys.Path starts as the shared PathOps.Instance and
 * can be replaced.
 */
using JetBrains.Annotations;

namespace West.Interfaces {
	public interface IPathOps {
		char[] InvalidChars { get; }
		bool ContainsInvalidChars([NotNull] string text);
		/// <returns>Combines paths.</returns>
		[NotNull] string Combine([NotNull]string path, params string[] paths);
		[NotNull] string GetDirectoryName([NotNull]string path);
		[NotNull] string GetFileName([NotNull]string path);
		[NotNull] string GetFileNameWithoutExtension([NotNull]string path);
		/// <returns>File extension e.g ".txt".</returns>
		string GetExtension([NotNull]string path);
		[NotNull] string GetTempFileName();
		[NotNull] string GetTempPath();
	}
}
