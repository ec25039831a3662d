/*
 * Checks Event and Event<T> subscription, disposal, fire-once behaviour and async raising, and the
 * Execute helpers in testing mode. xUnit builds a new instance for each test, so the constructor
 * puts Execute into testing mode before every test. In that mode UI-thread work runs inline, and
 * its results can be asserted right after the call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using West.Windows;
using Xunit;

namespace West.Tests
{
	/// <summary>Execute is process-wide, so these run in one collection with the other tests that set it.</summary>
	[Collection("Process-wide")]
	public class EventTests
	{
		/// <summary>
		/// Records every OnNext value and ignores errors and completion, so its count shows exactly
		/// how many raises reached it.
		/// </summary>
		private class Observer<T> : IObserver<T>
		{
			public readonly List<T> Values = new List<T>();
			public void OnNext(T value) { Values.Add(value); }
			public void OnError(Exception error) { }
			public void OnCompleted() { }
		}

		public EventTests()
		{
			Execute.InitializeForTesting();
		}

		[Fact]
		public void Event_reaches_subscribers_until_they_dispose()
		{
			var e = new Event();
			var calls = 0;
			var subscription = e.Subscribe(() => calls++);
			var observer = new Observer<object>();
			e.Subscribe(observer);

			e.Raise();
			// Disposing one subscription removes only that one. The observer stays subscribed and
			// sees both raises, so calls is 1 and the observer holds 2 values.
			subscription.Dispose();
			e.Raise();

			Assert.Equal(1, calls);
			Assert.Equal(2, observer.Values.Count);
		}

		[Fact]
		public void Event_of_T_passes_its_argument_until_subscribers_dispose()
		{
			var e = new Event<int>();
			var seen = new List<int>();
			var subscription = e.Subscribe(seen.Add);
			var observer = new Observer<int>();
			e.Subscribe(observer);

			e.Raise(1);
			subscription.Dispose();
			e.Raise(2);

			Assert.Equal(new[] { 1 }, seen);
			Assert.Equal(new[] { 1, 2 }, observer.Values);
		}

		[Fact]
		public void A_fire_once_event_fires_only_its_first_raise_and_chains_to_another()
		{
			// true makes the event fire once: its second Raise is ignored, so the chained event
			// and its handler run once.
			var once = new Event(true);
			var chained = new Event();
			var calls = 0;
			// Subscribing one event to another forwards each raise of the first to the second.
			once.Subscribe(chained);
			chained.Subscribe(() => calls++);

			once.Raise();
			once.Raise();
			Assert.Equal(1, calls);
			Assert.True(once.HasBeenRaised);

			var typed = new Event<string>(true);
			var forwarded = new Event<string>();
			var seen = new List<string>();
			typed.Subscribe(forwarded);
			forwarded.Subscribe(seen.Add);
			typed.Raise("a");
			// Only "a" is forwarded, because the fire-once Event<string> ignores "b".
			typed.Raise("b");
			Assert.Equal(new[] { "a" }, seen);
		}

		[Fact]
		public void RaiseAsync_runs_subscribers_on_another_thread_and_drops_their_errors()
		{
			var e = new Event<int>();
			var done = new ManualResetEventSlim();
			var thread = 0;
			e.Subscribe(x => { thread = Thread.CurrentThread.ManagedThreadId; done.Set(); });
			// This subscriber throws. The test passes only if that error is not rethrown to the
			// caller and the first subscriber still runs.
			e.Subscribe(x => { throw new InvalidOperationException(); });

			e.RaiseAsync(1);
			Assert.True(done.Wait(5000));
			// Once done.Wait has returned true, the handler has already stored its thread id,
			// which must differ from the test thread's.
			Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, thread);

			var plain = new Event();
			var plainDone = new ManualResetEventSlim();
			plain.Subscribe(plainDone.Set);
			plain.RaiseAsync();
			Assert.True(plainDone.Wait(5000));
		}

		[Fact]
		public void SubscribeOnUIThreadAsync_runs_through_Execute()
		{
			var e = new Event();
			var typed = new Event<int>();
			var calls = 0;
			var seen = 0;
			e.SubscribeOnUIThreadAsync(() => calls++);
			typed.SubscribeOnUIThreadAsync(x => seen = x);

			e.Raise();
			typed.Raise(7);

			Assert.Equal(1, calls);
			Assert.Equal(7, seen);
		}

		[Fact]
		public void Execute_in_testing_mode_runs_inline_and_hands_async_errors_to_the_callback()
		{
			var ran = false;
			Execute.OnUIThread(() => ran = true);
			Assert.True(ran);
			// OnUIThread rethrows the action's exception to the caller.
			Assert.Throws<InvalidOperationException>(() => Execute.OnUIThread(() => { throw new InvalidOperationException(); }));

			Exception error = null;
			Execute.OnUIThreadAsync(() => { throw new InvalidOperationException(); }, x => error = x);
			Assert.IsType<InvalidOperationException>(error);
			// With no callback the error is dropped; the test would fail if it escaped.
			Execute.OnUIThreadAsync(() => { throw new InvalidOperationException(); });

			var background = false;
			var caller = new Thread(() => Execute.OnBackgroundThreadAsync(() => background = true)) { IsBackground = true };
			caller.Start();
			Assert.True(caller.Join(5000));
			// This is checked before WaitForBackgroundTasksToFinish, so the action must already
			// have run by the time OnBackgroundThreadAsync returned on the caller thread.
			Assert.True(background);
			Execute.WaitForBackgroundTasksToFinish();
		}

		[Fact]
		public void IgnoreErrors_swallows_exceptions_and_gives_the_default_result()
		{
			Execute.IgnoreErrors(() => { throw new InvalidOperationException(); });
			// A swallowed exception yields default(int), which is 0.
			Assert.Equal(0, Execute.IgnoreErrors<int>(() => { throw new InvalidOperationException(); }));
			Assert.Equal(5, Execute.IgnoreErrors(() => 5));
		}
	}
}
