/*
 * Demonstrates the West file and logging helpers. A DebugLogger's Message event is echoed to the
 * console. A file is then written and appended in a fresh temporary directory, its size is
 * attached to the log, and it is moved into an archive subdirectory and read back. The temporary
 * directory and everything in it are removed when the using block ends.
 */
using System;
using System.Linq;
using West.IO;
using West.Logging;

namespace West.Example
{
    /// <summary>
    /// Writes, reads and moves a few files in a temporary folder, logging each step.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var logger = new DebugLogger { Context = "Example" };
            // Console.Write adds no newline because each formatted message already ends with one.
            logger.Message += (sender, e) => Console.Write("{0}: {1}", e.LogLevel, e.Message);
            var log = logger.New("Files");

            using (TempDirectory temp = Directory.GetNewTempDirectory())
            {
                Directory root = temp;
                var notes = root.File("notes", ".txt");
                notes.WriteAllText("first line" + Environment.NewLine);
                notes.AppendAllText("second line" + Environment.NewLine);
                // Items stay on this log and are appended after the text of the messages it
                // formats.
                log["size"] = notes.Size;
                log.WriteInfo("Wrote " + notes.Filename);

                var archive = root / "archive";
                archive.EnsureCreated();
                archive.MoveHere(notes);
                log.WriteInfo("Moved it to " + archive.Name);

                foreach (var file in archive.GetFiles("*.txt"))
                    Console.WriteLine("{0}: {1}", file.Filename, string.Join(" | ", file.ReadAllLines()));
                // The count is 0: the file now sits in archive, and GetFiles lists only files
                // directly in root.
                Console.WriteLine("Left in {0}: {1} file(s)", root.Name, root.GetFiles().Count());
            }
        }
    }
}
