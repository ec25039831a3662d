/*
 * Checks that TypeUtils resolves type names, either written directly or read from appSettings, and
 * creates instances from them. A required base type is enforced: an interface must be implemented
 * and a class must be strictly derived from. Failures surface as plain Exception with a message
 * that says why. Constructor arguments pass through to the created instance.
 */
using System;
using West.Logging;
using Xunit;

namespace West.Tests
{
	public class TypeUtilsTests
	{
		/// <summary>
		/// Plugin derives from DebugLogger and has only a string constructor, so it serves both the
		/// subclass check and the constructor-argument checks.
		/// </summary>
		public class Plugin : DebugLogger
		{
			public Plugin(string context) { Context = context; }
		}

		[Fact]
		public void GetTypeFromString_checks_that_the_type_exists_and_fits()
		{
			Assert.Equal(typeof(DebugLogger), TypeUtils.GetTypeFromString("West.Logging.DebugLogger, West.Common", typeof(ILogger)));
			Assert.Equal(typeof(Plugin), TypeUtils.GetTypeFromString(typeof(Plugin).AssemblyQualifiedName, typeof(DebugLogger)));

			Assert.Contains("not found", Assert.Throws<Exception>(() => TypeUtils.GetTypeFromString("No.Such, West.Common", typeof(ILogger))).Message);
			// A type is not accepted as a subclass of itself.
			Assert.Contains("is not a subclass", Assert.Throws<Exception>(() => TypeUtils.GetTypeFromString("West.Logging.DebugLogger, West.Common", typeof(DebugLogger))).Message);
			Assert.Contains("does not implement", Assert.Throws<Exception>(() => TypeUtils.GetTypeFromString("System.String", typeof(ILogger))).Message);
		}

		[Fact]
		public void Types_come_from_appSettings_with_the_default_for_a_missing_key()
		{
			// The "logger" setting names DebugLogger, while "missing" has no entry and falls back
			// to the default given.
			Assert.Equal(typeof(DebugLogger), TypeUtils.GetTypeFromAppSettings("logger", typeof(ILogger), null));
			Assert.Equal(typeof(Log4NetLogger), TypeUtils.GetTypeFromAppSettings("missing", typeof(ILogger), typeof(Log4NetLogger)));

			Assert.IsType<DebugLogger>(TypeUtils.CreateTypeFromAppSetting<ILogger>("logger", null));
			Assert.IsType<Plugin>(TypeUtils.CreateTypeFromAppSetting<ILogger>("missing", typeof(Plugin), "ctx"));
			// A missing key with a null default creates nothing and returns null.
			Assert.Null(TypeUtils.CreateTypeFromAppSetting<ILogger>("missing", null));
			// The "wrong" setting cannot be turned into a logger, and the error names the key and
			// keeps the cause as InnerException.
			var error = Assert.Throws<Exception>(() => TypeUtils.CreateTypeFromAppSetting<ILogger>("wrong", null));
			Assert.Contains("from setting wrong", error.Message);
			Assert.NotNull(error.InnerException);
		}

		[Fact]
		public void CreateTypeFromString_passes_constructor_arguments()
		{
			var logger = TypeUtils.CreateTypeFromString<ILogger>(typeof(Plugin).AssemblyQualifiedName, "ctx");
			Assert.Equal("ctx", logger.Context);
			// Without the string argument, Plugin has no matching constructor, so creation throws.
			Assert.Throws<Exception>(() => TypeUtils.CreateTypeFromString<ILogger>(typeof(Plugin).AssemblyQualifiedName));
		}
	}
}
