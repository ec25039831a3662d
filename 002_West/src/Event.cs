/*
 * Provides event objects with no payload and with a payload of T. Each wraps a private
 * EventHandler. Subscribe adds the handler of a new Subscription and returns that Subscription,
 * whose Dispose detaches it. In fire-once mode, Raise does anything only the first time, and
 * subscriptions made in that mode dispose themselves on their first call. RaiseAsync hands the
 * whole handler list to a task. SubscribeOnUIThreadAsync passes each call to
 * Execute.OnUIThreadAsync. The IObservable implementations wrap observers as plain subscriptions.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using JetBrains.Annotations;
using West.Windows;

namespace West
{
    public class Event : IObservable<object>
    {
        public Event(bool isFireOnce = false)
        {
            IsFireOnce = isFireOnce;
        }

        public bool IsFireOnce { get; set; }
        public bool HasBeenRaised { get; private set; }

        [DebuggerStepThrough]
        public void Raise()
        {
            // HasBeenRaised is set even when nobody has subscribed. A fire-once event raised
            // before anyone subscribes is never delivered to later subscribers, because nothing is
            // replayed.
            if (IsFireOnce && HasBeenRaised)
                return;
            HasBeenRaised = true;
            // A local copy is taken so that an unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            var handler = _event;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }

        [DebuggerStepThrough]
        public void RaiseAsync()
        {
            if (IsFireOnce && HasBeenRaised)
                return;
            HasBeenRaised = true;
            var handler = _event;
            // Every handler runs inside one Execute.IgnoreErrors call on a new task, so RaiseAsync
            // returns before any handler runs.
            if (handler != null)
                Task.Factory.StartNew(() =>
                    Execute.IgnoreErrors(() => handler(null, EventArgs.Empty))
                );
        }

        [DebuggerStepThrough]
        public IDisposable Subscribe(IObserver<object> observer)
        {
            if (observer == null) throw new ArgumentNullException("observer");
            // Only OnNext is ever called, with null; OnError and OnCompleted are never used.
            return Subscribe(() => observer.OnNext(null));
        }

        [DebuggerStepThrough]
        [NotNull]
        public IDisposable Subscribe([NotNull] Action fn)
        {
            if (fn == null)
                throw new ArgumentNullException("fn");
            // The fire-once flag is copied at subscribe time. Changing IsFireOnce later does not
            // affect subscriptions that already exist.
            var o = new Subscription(this, fn)
                        {
                            IsFireOnce = IsFireOnce
                        };
            _event += o.Handler;
            return o;
        }

        [DebuggerStepThrough]
        [NotNull]
        public IDisposable SubscribeOnUIThreadAsync([NotNull] Action fn)
        {
            if (fn == null)
                throw new ArgumentNullException("fn");
            var o = new Subscription(this, fn)
                        {
                            IsFireOnce = IsFireOnce,
                            OnUIThread = true
                        };
            _event += o.Handler;
            return o;
        }

        [DebuggerStepThrough]
        [NotNull]
        public IDisposable Subscribe([NotNull] Event e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            // This chains events: raising this event raises e synchronously, and e's own fire-once
            // rule still applies.
            return Subscribe(e.Raise);
        }

        private event EventHandler _event;

        [DebuggerStepThrough]
        private void Unsubscribe([NotNull] EventHandler h)
        {
            // Removal matches by delegate equality, meaning the same Handler method on the same
            // Subscription instance.
            _event -= h;
        }

        private class Subscription : IDisposable
        {
            private Event _event;
            private Action _fn;
            public bool IsFireOnce;
            public bool OnUIThread;

            public Subscription(Event e, Action fn)
            {
                _event = e;
                _fn = fn;
            }

            [DebuggerStepThrough]
            public void Handler(object sender, EventArgs args)
            {
                // _fn becomes null on Dispose. A call that comes from a handler list copied before
                // the dispose then does nothing.
                Action fn = _fn;
                if (fn == null)
                    return;
                // The subscription detaches itself before fn runs. If fn raises the event again,
                // that nested raise no longer reaches this subscription.
                if (IsFireOnce)
                    Dispose();
                if (OnUIThread)
                    Execute.OnUIThreadAsync(fn);
                else
                    fn();
            }

            public void Dispose()
            {
                // Clearing _event makes a second Dispose do nothing.
                if (_event != null)
                {
                    _event.Unsubscribe(Handler);
                    _event = null;
                    _fn = null;
                }
            }
        }
    }

    /// <summary>
    /// Works like the event above but carries a value of T in an Args object to each subscriber.
    /// </summary>
    public class Event<T> : IObservable<T>
    {
        public Event(bool isFireOnce = false)
        {
            IsFireOnce = isFireOnce;
        }

        public bool IsFireOnce { get; set; }
        public bool HasBeenRaised { get; private set; }

        [DebuggerStepThrough]
        public void Raise(T arg)
        {
            if (IsFireOnce && HasBeenRaised)
                return;
            HasBeenRaised = true;
            var handler = _event;
            if (handler != null)
                handler(null, new Args() { Argument = arg });
        }

        [DebuggerStepThrough]
        public void RaiseAsync(T arg)
        {
            if (IsFireOnce && HasBeenRaised)
                return;
            HasBeenRaised = true;
            var handler = _event;
            if (handler != null)
                Task.Factory.StartNew(() =>
                     Execute.IgnoreErrors(() => handler(null, new Args() { Argument = arg }))
                );
        }

        [DebuggerStepThrough]
        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null) throw new ArgumentNullException("observer");
            // Each raise reaches observer.OnNext with the raised value; OnError and OnCompleted
            // are never called.
            return Subscribe(observer.OnNext);
        }

        [DebuggerStepThrough]
        [NotNull]
        public IDisposable Subscribe([NotNull] Action<T> fn)
        {
            if (fn == null)
                throw new ArgumentNullException("fn");
            var o = new Subscription(this, fn)
                        {
                            IsFireOnce = IsFireOnce
                        };
            _event += o.Handler;
            return o;
        }
        //Raise event in UI thread asynchronously  
        [DebuggerStepThrough]
        [NotNull]
        public IDisposable SubscribeOnUIThreadAsync(Action<T> fn)
        {
            if (fn == null)
                throw new ArgumentNullException("fn");
            var o = new Subscription(this, fn)
                        {
                            IsFireOnce = IsFireOnce,
                            OnUIThread = true
                        };
            _event += o.Handler;
            return o;
        }

        [DebuggerStepThrough]
        [NotNull]
        public IDisposable Subscribe(Event<T> e)
        {
            // Each raise of this event raises e with the same argument.
            return Subscribe(e.Raise);
        }

        private event EventHandler<Args> _event;

        [DebuggerStepThrough]
        private void Unsubscribe([NotNull] EventHandler<Args> h)
        {
            _event -= h;
        }

        private class Subscription : IDisposable
        {
            private Event<T> _event;
            private Action<T> _fn;
            public bool IsFireOnce;
            public bool OnUIThread;

            public Subscription(Event<T> e, Action<T> fn)
            {
                _event = e;
                _fn = fn;
            }

            [DebuggerStepThrough]
            public void Handler(object sender, Args args)
            {
                // The local copy of fn and the args captured in the closure are used as they are.
                // A dispose after this point does not cancel a call already queued for the UI
                // thread.
                Action<T> fn = _fn;
                if (fn == null)
                    return;
                if (IsFireOnce)
                    Dispose();
                if (OnUIThread)
                    Execute.OnUIThreadAsync(() => fn(args.Argument));
                else
                    fn(args.Argument);
            }

            public void Dispose()
            {
                if (_event != null)
                {
                    _event.Unsubscribe(Handler);
                    _event = null;
                    _fn = null;
                }
            }
        }

        public class Args : EventArgs
        {
            public T Argument { get; set; }
        }
    }
}
