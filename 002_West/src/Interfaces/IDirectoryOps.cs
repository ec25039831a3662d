using System;
using System.IO;
using JetBrains.Annotations;

namespace West.Interfaces {
	/// <summary>
	/// Directory operations behind an interface so tests can stub them; members beyond Exists state
	/// their own contracts in the docs below.
	/// </summary>
	public interface IDirectoryOps {
		/// <param name="path">The path of the directory to test.</param>
		/// <returns>
		/// true if the caller has the required permissions and path contains the name
		/// of an existing directory; otherwise, false. This method also returns false
		/// if path is null, an invalid path, or a zero-length string. If the caller does
		/// not have sufficient permissions to read the specified path, no exception is
		/// thrown and the method returns false regardless of the existence of path.
		/// </returns>
		bool Exists([NotNull] string path);

		/// <param name="path">Path to a directory.</param>
		/// <returns>
		/// true if the directory contains no sub directories and files, else false.
		/// </returns>
		bool IsEmpty([NotNull] string path);

		/// <summary>
		/// Create sub directories in path. appends paths component wise.
		/// Create(".", { "abc", "def" }) => ./abc and ./def
		/// Create(".", { "abc/def", "ef" }) => ./abc, ./abc/def and ./def
		/// </summary>
		/// <param name="path">Base path.</param>
		/// <param name="names">Directories to create from base path</param>
		void Create([NotNull] string path, params string[] names);

		/// <param name="path">Removes files in given directory</param>
		void Delete([NotNull] string path);

		/// <param name="path">The directory to remove.</param>
		/// <param name="recursive">
		/// true to remove directories, subdirectories, and files in path; otherwise, false.
		/// </param>
		void Delete([NotNull] string path, bool recursive);

		/// <summary>
		/// Ensures that the the given directory exists.
		/// </summary>
		/// <param name="path">The path of the directory to test.</param>
		void Ensure([NotNull] string path);

		/// <param name="path">The path to a directory.</param>
		/// <returns>
		/// The names of the files and subdirectories in the specified directory.
		/// This method also returns file system entries in the specified directory,
		/// including an empty string (""), which represents the current directory.
		/// </returns>
		/// <exceptions>UnauthorizedAccessException</exceptions>
		[NotNull] string[] GetFilesAndDirectories([NotNull] string path);

		/// <param name="path">The path to a directory.</param>
		/// <param name="searchPattern">
		/// Wildcard-pattern that the file- or directory names must match.
		/// </param>
		/// <returns>
		/// The names of the files and subdirectories in the specified directory.
		/// This method also returns file system entries in the specified directory,
		/// including an empty string (""), which represents the current directory.
		/// </returns>
		/// <exceptions>UnauthorizedAccessException</exceptions>
		[NotNull] string[] GetFilesAndDirectories([NotNull] string path, [NotNull] string searchPattern, SearchOption searchOption);

		/// <param name="path">Path to a directory</param>
		/// <returns>
		/// The full names (including paths) of all the subdirectories of the specified directory,
		/// or an empty string-array if the caller does not have permission to access this directory.
		/// </returns>
		/// <exception cref="UnauthorizedAccessException">
		/// The caller does not have the required permission.
		/// </exception>
		[NotNull] string[] GetDirectories([NotNull] string path);

		/// <param name="path">Path to a directory</param>
		/// <param name="searchPattern">
		/// Wildcard-pattern that the directory names must match.
		/// </param>
		/// <returns>
		/// The full names (including paths) of all the subdirectories of the specified directory,
		/// or an empty string-array if the caller does not have permission to access this directory.
		/// </returns>
		/// <exception cref="UnauthorizedAccessException">
		/// The caller does not have the required permission.
		/// </exception>
		[NotNull] string[] GetDirectories([NotNull] string path, [NotNull] string searchPattern);

		/// <param name="path">Path to a directory</param>
		/// <param name="searchPattern">
		/// Wildcard-pattern that the directory names must match.
		/// </param>
		/// <param name="searchOption">
		/// Specify if not only the top directory should be searched.
		/// </param>
		/// <returns>
		/// The full names (including paths) of all the subdirectories of the specified directory
		/// matching the search specification, or an empty string-array if the caller does not
		/// have permission to access this directory.
		/// </returns>
		/// <exception cref="UnauthorizedAccessException">
		/// The caller does not have the required permission.
		/// </exception>
		[NotNull] string[] GetDirectories([NotNull] string path, [NotNull] string searchPattern, SearchOption searchOption);

		/// <param name="path">Path to a directory</param>
		/// <returns>
		/// The full names (including paths) of all the files of the specified directory,
		/// or an empty string-array if the caller does not have permission to access this directory.
		/// </returns>
		[NotNull] string[] GetFiles([NotNull] string path);

		/// <param name="path">Path to a directory</param>
		/// <param name="searchPattern">
		/// Wildcard-pattern that the file names must match.
		/// </param>
		/// <returns>
		/// The full names (including paths) of all the files of the specified directory,
		/// or an empty string-array if the caller does not have permission to access this directory.
		/// </returns>
		[NotNull] string[] GetFiles([NotNull] string path, [NotNull] string searchPattern);

		/// <param name="path">Path to a directory</param>
		/// <param name="searchPattern">
		/// Wildcard-pattern that the file names must match.
		/// </param>
		/// <param name="searchOption">
		/// Specify if not only the top directory should be searched.
		/// </param>
		/// <returns>
		/// The full names (including paths) of all the files of the specified directory
		/// matching the search specification, or an empty string-array if the caller does
		/// not have permission to access this directory.
		/// </returns>
		[NotNull] string[] GetFiles([NotNull] string path, [NotNull] string searchPattern, SearchOption searchOption);

		/// <summary>
		/// Moves a file or a directory and its contents to a new location.
		/// </summary>
		/// <param name="sourcePath">The path of the file or directory to move.</param>
		/// <param name="destinationPath">
		/// The path to the new location for sourcePath.
		/// </param>
		/// <returns>The path to where the directory where moved.</returns>
		[NotNull] string Move([NotNull] string sourcePath, [NotNull] string destinationPath);
	}
}
