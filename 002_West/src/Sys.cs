/*
 * Static access point to replaceable system services: date, file, directory, path and thread
 * operations. The static constructor installs the defaults before first use, and one FileOps
 * object backs both File and Directory. The GUID and Now overrides return a fixed value until null
 * is passed again.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using West.Implementation;
using West.Interfaces;

namespace West {
	public static class Sys {
		static Sys() {
			_Now = null;
			_Guid = null;
			var fileOps = new FileOps();
			File = fileOps;
			Directory = fileOps;
			Path = PathOps.Instance;
			Date = new DateOps();
			Thread = new ThreadOps();
		}

		private static DateTime? _Now;

		[Obsolete]
		public static DateTime Now {
			get {
				return _Now ?? DateTime.Now;
			}
		}

		[Obsolete]
		public static void OverrideNow(DateTime? time) {
			_Now = time;
		}

		private static Guid? _Guid;

		public static Guid NewGuid() {
			return _Guid ?? Guid.NewGuid();
		}

		public static void OverrideGuid(Guid? guid) {
			_Guid = guid;
		}

		private static IDateOps _DateOps;

		public static IDateOps Date {
			get {
				return _DateOps;
			}
			set {
				// Assigning null installs a fresh DateOps, so Date never reads as null.
				_DateOps = value ?? new DateOps();
			}
		}

		public static IFileOps File { get; set; }

		public static IDirectoryOps Directory { get; set; }

		public static IPathOps Path { get; set; }

		public static IThreadOps Thread { get; set; }

		public static string CurrentCultureName {
			get {
				return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
			}
			set {
				// GetCultureInfo throws for an unknown name, and only the calling thread's culture
				// changes.
				System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(value);
			}
		}
	}
}
