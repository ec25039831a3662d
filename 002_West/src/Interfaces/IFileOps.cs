/*
 * File operations behind an interface so that Sys.File can be swapped out. The object Sys builds
 * by default also serves as Sys.Directory. Each call takes a path and returns contents, metadata
 * or a stream, or writes data. Streams from Open, OpenRead and OpenWrite belong to the caller, who
 * must dispose them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JetBrains.Annotations;
using West.IO;

namespace West.Interfaces {
	public interface IFileOps {
		void Delete(string path);
		FileAttributes GetAttributes([NotNull]string path);
		DateTime GetCreationTime([NotNull]string path);
		DateTime GetLastWriteTime([NotNull]string path);
		long GetFileSize([NotNull] string path);
		/// <param name="time">DateTime.Now if time == null.</param>
		void SetLastWriteTime([NotNull]string path, DateTime? time = null);
		bool Exists([NotNull]string path);
		/// <summary>
		/// Returns a path string to the caller rather than void, so the result can be used
		/// directly.
		/// </summary>
		[NotNull]string Move([NotNull]string sourceFileName, [NotNull]string destinationFileName);
		byte[] ReadAllBytes([NotNull]string path);
		string[] ReadAllLines([NotNull]string path);
		string[] ReadAllLines([NotNull]string path, Encoding encoding);
		string ReadAllText([NotNull]string path);
		string ReadAllText([NotNull]string path, Encoding encoding);
		IEnumerable<string> ReadLines(string path);
		IEnumerable<string> ReadLines(string path, Encoding encoding);
		void AppendAllText([NotNull]string path, string data);
		void AppendAllText([NotNull]string path, string data, Encoding encoding);
		void WriteAllBytes([NotNull]string path, byte[] data);
		void WriteAllText([NotNull]string path, string data);
		void WriteAllText([NotNull]string path, string data, Encoding encoding);

		/// <summary>
		/// The mode, access and share arguments are the System.IO enums and set how the file is
		/// opened and locked.
		/// </summary>
		Stream Open([NotNull]string path, FileMode mode, FileAccess access, FileShare share);
		Stream OpenRead([NotNull]string path);
		Stream OpenWrite([NotNull]string path);

		[NotNull]TempFile GetTemp();

		[NotNull]TempFile GetTemp(string extension);
	}
}
