/*
 * Checks the West.IO File and Directory wrappers against the real file system. Each test runs in
 * its own temporary directory because xUnit builds a new instance per test and disposes it
 * afterwards. Disposal deletes that directory with everything in it. The aliases make File and
 * Directory refer to the West.IO types rather than System.IO.
 */
using System;
using System.IO;
using System.Linq;
using West.IO;
using Xunit;
using Directory = West.IO.Directory;
using File = West.IO.File;

namespace West.Tests
{
	public class FileTests : IDisposable
	{
		private readonly TempDirectory _temp = Directory.GetNewTempDirectory();
		private Directory Root { get { return _temp; } }

		public void Dispose()
		{
			_temp.Dispose();
		}

		[Fact]
		public void A_file_is_written_appended_and_read_back()
		{
			var file = Root.File("notes.txt");
			file.WriteAllText("one\n");
			file.AppendAllText("two\n");

			Assert.Equal("one\ntwo\n", file.ReadAllText());
			Assert.Equal(new[] { "one", "two" }, file.ReadAllLines());
			Assert.Equal(new[] { "one", "two" }, file.ReadLines());
			// Size is counted in bytes: "one\ntwo\n" is eight one-byte characters, written without
			// a byte order mark.
			Assert.Equal(8, file.Size);
		}

		[Fact]
		public void A_file_is_opened_as_a_stream()
		{
			var file = Root.File("data.bin");
			// Write and Read pass an open stream to the callback, and Read returns the callback's
			// result, here the length 3.
			file.Write(stream => stream.Write(new byte[] { 1, 2, 3 }, 0, 3));
			Assert.Equal(3, file.Read(stream => stream.Length));
			using (var stream = file.Open(FileMode.Append, FileAccess.Write, FileShare.None))
				stream.WriteByte(4);
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, file.ReadAllBytes());
		}

		[Fact]
		public void A_file_moves_to_a_file_and_into_a_directory_then_is_deleted()
		{
			var first = Root.File("a.txt");
			first.WriteAllText("x");
			// Move returns a new File for the destination. The old object still names the old
			// path, which no longer exists.
			var second = first.Move(Root.File("b.txt"));
			Assert.False(first.Exists);
			Assert.Equal("x", second.ReadAllText());

			var sub = Root / "sub";
			sub.EnsureCreated();
			// Moving into a Directory keeps the filename, so the result equals sub.File("b.txt").
			var third = second.Move(sub);
			Assert.Equal(sub.File("b.txt"), third);
			Assert.True(third.Exists);

			third.Delete();
			Assert.False(third.Exists);
		}

		[Fact]
		public void Last_write_time_is_set_given_or_now()
		{
			var file = Root.File("t.txt");
			file.WriteAllText("x");
			var then = new DateTime(2001, 2, 3, 4, 5, 6);
			file.LastWriteTime = then;
			Assert.Equal(then, file.LastWriteTime);

			Sys.File.SetLastWriteTime(file);
			// Called without a time, SetLastWriteTime uses the current time; the check allows up
			// to a minute's difference.
			Assert.True(DateTime.Now - file.LastWriteTime < TimeSpan.FromMinutes(1));
		}

		[Fact]
		public void Directories_are_created_listed_and_emptied()
		{
			// "abc/def" creates both levels, so abc is not empty while ef is.
			Sys.Directory.Create(Root, "abc/def", "ef");
			Assert.True((Root / "abc").Exists);
			Assert.True((Root / "abc" / "def").Exists);
			Assert.True((Root / "ef").Exists);
			Assert.True(Sys.Directory.IsEmpty(Root / "ef"));
			Assert.False(Sys.Directory.IsEmpty(Root));

			// The parts are joined with nothing between them, giving "run.1.log".
			var log = Root.File("run", ".", 1, ".log");
			Assert.Equal("run.1.log", log.Filename);
			log.WriteAllText("x");
			(Root / "abc").MoveHere(Root.File("run.1.log"));
			Root.File("top.txt").WriteAllText("x");

			// Only top.txt lies directly in Root and matches; GetFiles without a search option
			// looks no deeper.
			Assert.Equal(new[] { "top.txt" }, Root.GetFiles("*.txt").Select(f => f.Filename));
			Assert.Equal(new[] { "abc", "ef" }, Root.GetDirectories().Select(d => d.Name).OrderBy(n => n));
			// With AllDirectories the pattern also reaches def inside abc.
			Assert.Equal(new[] { "def" }, Root.GetDirectories("d*", SearchOption.AllDirectories).Select(d => d.Name));
			Assert.Equal(new[] { "run.1.log" }, (Root / "abc").GetFiles().Select(f => f.Filename));
		}

		[Fact]
		public void Directories_move_and_delete_plain_or_recursive()
		{
			var from = Root / "from";
			from.EnsureCreated();
			from.File("x.txt").WriteAllText("x");
			// Adding a string to a Directory gives a path, so "from.old" is a sibling of from.
			var to = from.Move(from + ".old");
			Assert.False(from.Exists);
			Assert.Equal("from.old", to.Name);
			Assert.True(to.File("x.txt").Exists);

			// A plain Delete refuses a directory that still holds x.txt, and DeleteRecursive then
			// removes it with its contents.
			Assert.ThrowsAny<IOException>(() => to.Delete());
			to.DeleteRecursive();
			Assert.False(to.Exists);

			var empty = Root / "empty";
			empty.EnsureCreated();
			empty.Delete();
			Assert.False(empty.Exists);
		}

		[Fact]
		public void Temp_files_and_directories_delete_what_they_own_unless_told_not_to()
		{
			string path;
			using (var temp = Sys.File.GetTemp())
			{
				path = temp;
				// Unlike GetTemp(".dat") below, the parameterless GetTemp creates the file at
				// once.
				Assert.True(Sys.File.Exists(path));
			}
			Assert.False(Sys.File.Exists(path));

			using (var kept = Sys.File.GetTemp(".dat"))
			{
				path = kept;
				Assert.Equal(".dat", kept.File.Extension);
				kept.File.WriteAllText("x");
				// DoNotDelete keeps the file past Dispose, so the test deletes it itself.
				kept.DoNotDelete = true;
			}
			Assert.True(Sys.File.Exists(path));
			Sys.File.Delete(path);

			Directory dir;
			using (TempDirectory temp = Directory.GetNewTempDirectory())
			{
				dir = temp;
				dir.File("x.txt").WriteAllText("x");
			}
			Assert.False(dir.Exists);
		}

		[Fact]
		public void File_and_directory_operations_tell_files_from_directories()
		{
			Assert.False(Sys.File.Exists(Root));
			Assert.True(Sys.Directory.Exists(Root));
			// A bare relative name has no parent to return, so Parent throws instead of giving
			// null.
			Assert.Throws<InvalidOperationException>(() => new Directory("bare").Parent);
			Assert.Equal(Root, (Root / "sub").Parent);
		}
	}
}
