/*
 * Checks how a LogInstance formats messages, errors and wrapped exceptions. Also checks that
 * DebugLogger and Log4NetLogger raise Message for each write, with Log4NetLogger also writing to
 * the log4net MemoryAppender in the test assembly's repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Appender;
using West.Logging;
using Xunit;

namespace West.Tests
{
	public class LoggingTests
	{
		[Fact]
		public void LogInstance_formats_with_context_subsystem_and_items()
		{
			var log = new DebugLogger { Context = "App" }.New("Db");
			log["user"] = 5;
			// Setting a key again replaces its value in place, so "user" keeps its first position
			// and shows 6.
			log["user"] = 6;
			log["session"] = null;
			var nl = Environment.NewLine;

			// The format is "[Context] [Subsystem] text", then one "key = value" line per item,
			// with null written as "null". Without a context or subsystem only the text remains.
			Assert.Equal("[App] [Db] msg" + nl + "user = 6" + nl + "session = null" + nl, log.FormatMessage("msg"));
			Assert.Equal("msg" + nl, new DebugLogger().New().FormatMessage("msg"));

			var inner = new InvalidOperationException("inner");
			var error = log.FormatError("failed", new Exception("outer", inner));
			// Unlike ToFormattedString, the exception lines here use short type names.
			Assert.StartsWith("[App] [Db] failed" + nl + "user = 6" + nl + "session = null" + nl
			                  + "Exception: outer" + nl + "InvalidOperationException: inner" + nl, error);

			var wrapped = log.Wrap(inner, "while saving");
			Assert.Same(inner, wrapped.InnerException);
			// Wrap returns an exception whose message is the formatted text, with the given
			// exception as its InnerException.
			Assert.Equal(log.FormatMessage("while saving"), wrapped.Message);
		}

		[Fact]
		public void DebugLogger_raises_Message_for_each_write()
		{
			var logger = new DebugLogger();
			var messages = new List<MessageEventArgs>();
			logger.Message += (s, e) => messages.Add(e);
			var log = logger.New("Sub");

			log.WriteInfo("a");
			log.WriteError("b", new Exception("x"));
			log.WriteDebug("c");

			Assert.Equal("Info Error Debug", string.Join(" ", messages.Select(m => m.LogLevel)));
			Assert.Equal("[Sub] a" + Environment.NewLine, messages[0].Message);
		}

		[Fact]
		public void Log4NetLogger_writes_to_its_appender_and_raises_Message()
		{
			var logger = new Log4NetLogger("West.Tests");
			var raised = new List<LogLevel>();
			logger.Message += (s, e) => raised.Add(e.LogLevel);
			var appender = LogManager.GetRepository(typeof(LoggingTests).Assembly).GetAppenders().OfType<MemoryAppender>().Single();
			// The repository is shared across tests, so earlier events are cleared first; Single
			// requires exactly one MemoryAppender.
			appender.Clear();

			logger.Write(LogLevel.Warning, "careful");
			logger.Write(LogLevel.Error, "broken");
			Assert.Throws<ArgumentOutOfRangeException>(() => logger.Write((LogLevel)99, "odd"));

			var events = appender.GetEvents();
			Assert.Equal(new[] { "careful", "broken" }, events.Select(e => e.RenderedMessage));
			Assert.Equal(new[] { "WARN", "ERROR" }, events.Select(e => e.Level.Name));
			// The 99 in raised shows that Message is raised before the level is mapped, because
			// the write with 99 is still reported even though it throws.
			Assert.Equal("Warning Error 99", string.Join(" ", raised));
		}
	}
}
