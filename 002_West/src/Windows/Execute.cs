using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;

namespace West.Windows {
	/// <summary>
	/// Runs work on the UI dispatcher or on one dedicated background dispatcher thread; Initialize
	/// must run on the UI thread first.
	/// </summary>
	public static class Execute {
		private static bool _Testing = false;

		private static Dispatcher _Dispatcher;
		private static Dispatcher _BackgroundDispatcher;
		private static Thread _BackgroundThread;

		/// <summary>
		/// Exceptions from fn go to error if given and are otherwise dropped, so async work never
		/// reaches the caller's stack.
		/// </summary>
		private static void Async(Dispatcher dispatcher, Action fn, Action<Exception> error) {
			Action surrogate = () =>
			{
				try {
					fn();
				}
				catch (Exception e) {
					if (error != null) {
						error(e);
					}
				}
			};

			// In test mode work runs inline and synchronously, and no dispatcher is needed.
			if (_Testing) {
				surrogate();
			}
			else {
				if (dispatcher == null) {
					throw new Exception("No dispatcher, make sure you have initialized the Execute class.");
				}
				dispatcher.BeginInvoke(surrogate);
			}
		}

		public static void Initialize() {
			// CurrentDispatcher creates one for the calling thread if needed, so whichever thread
			// calls this becomes the UI dispatcher.
			_Dispatcher = Dispatcher.CurrentDispatcher;

			if (_Dispatcher == null) {
				throw new Exception("No current dispatcher.");
			}

			// The background dispatcher is set on the new thread, so it stays null for a short
			// time after Start returns.
			_BackgroundThread = new Thread(() => {
				// Get a new dispatcher
				_BackgroundDispatcher = Dispatcher.CurrentDispatcher;
				// Start the background processing
				Dispatcher.Run();
			}) {
				// A background thread does not keep the process alive, and its queue is dropped on
				// exit.
				IsBackground = true,
				Priority = ThreadPriority.BelowNormal,
			};
			_BackgroundThread.Start();
		}

		public static void InitializeForTesting() {
			_Testing = true;
		}

		/// <summary>
		/// <exception>
		/// Unhandled exception exception instance contains the exception that was caught.
		/// </exception>
		/// </summary>
		[DebuggerStepThrough]
		public static void OnUIThread(Action fn) {
			// Kontrollera om vi har specificerat en testning.
			if (_Testing) {
				// Direktexekvera funktionen om vi kör i ett test case.
				fn();
				// Test mode lets exceptions from fn reach the caller unwrapped, unlike the
				// cross-thread path below.
				return;
			}
			if (_Dispatcher == null) {
				throw new Exception("No dispatcher, make sure you have initialized the Execute class.");
			}

			// Kontrollera åtkomst till dispatcher, om vi redan är på UI tråden
			if (_Dispatcher.CheckAccess()) {
				// Utför funktionen direkt.
				fn();
			}
			else {
				// Annars kör den på UI tråden med blockning.
				Exception error = null;
				// Errors are captured inside the dispatcher call and rethrown on the calling
				// thread, wrapped, with the original as InnerException.
				Action surrogate = () =>
				{
					try {
						fn();
					}
					catch (Exception e) {
						error = e;
					}
				};
				// This blocks until the UI thread runs fn, so calling it while the UI thread waits
				// on this thread deadlocks. The Delegate overload, which Mono's WindowsBase also
				// has, runs at the same Send priority as Invoke(Action).
				_Dispatcher.Invoke((Delegate)surrogate);
				if (error != null) {
					// Kasta det medföljande undantaget till anropande metod.
					throw new Exception("Unhandled exception", error);
				}
			}
		}

		/// <summary>
		/// Asynkron version av OnUIThread.
		/// Med tillhörande error callback, kan du fånga fel från körningen.
		/// </summary>
		/// <param name="fn"></param>
		public static void OnUIThreadAsync(Action fn) {
			OnUIThreadAsync(fn, null);
		}

		public static void OnUIThreadAsync(Action fn, Action<Exception> error) {
			Async(_Dispatcher, fn, error);
		}

		public static void OnBackgroundThreadAsync(Action fn) {
			OnBackgroundThreadAsync(fn, null);
		}

		public static void OnBackgroundThreadAsync(Action fn, Action<Exception> error) {
			// Waits for the background thread to publish its dispatcher, and spins forever if
			// Initialize was never called; test mode needs none and runs fn inline.
			while (!_Testing && _BackgroundDispatcher == null) {
				Thread.Sleep(50);
			}
			Async(_BackgroundDispatcher, fn, error);
		}

		public static void WaitForBackgroundTasksToFinish() {
			// This blocks until the background queue has drained down to idle priority; it throws
			// if Initialize was never called. Test mode ran the work inline, so nothing is queued.
			if (_Testing) {
				return;
			}
			// The priority-first overload, which Mono's WindowsBase also has.
			_BackgroundDispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => {
				// Just wait - once a message with this low priority is executed, the dispatcher is probably idle.
			}));
		}

		/// <summary>
		/// Execute a function, ignoring all exceptions.
		/// </summary>
		/// <param name="fn">function to execute</param>
		[DebuggerStepThrough]
		public static void IgnoreErrors(Action fn) {
			// Swallows every exception, including ones raised by bugs in fn, so use it only where
			// failure is truly acceptable.
			try {
				fn();
			}
			catch {}
		}

		/// <summary>
		/// Execute a function, ignoring all exceptions.
		/// Default value of type is returned on error.
		/// </summary>
		/// <typeparam name="T">Return type.</typeparam>
		/// <param name="fn">function to execute</param>
		[DebuggerStepThrough]
		public static T IgnoreErrors<T>(Func<T> fn) {
			try {
				return fn();
			}
			catch {
				// On failure returns null or zero, which cannot be told apart from fn returning
				// that value.
				return default(T);
			}
		}
	}
}
