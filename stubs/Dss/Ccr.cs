/*
 * Stand-in for the Microsoft Robotics CCR (Concurrency and Coordination Runtime, Microsoft.Ccr.Core),
 * which no registry serves: ports, port sets, receivers and the choice arbiter that the project's
 * DSS services use. Handlers run for real on ThreadPool threads; a message posted to a port with no
 * active receiver waits in the port until one is activated.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Ccr.Core
{
    /// <summary>
    /// A unit of work that can be activated: a receiver or a choice between receivers.
    /// </summary>
    public interface ITask
    {
    }

    /// <summary>
    /// Handles one message of type T.
    /// </summary>
    public delegate void Handler<T>(T parameter);

    /// <summary>
    /// An iterator whose yielded tasks are activated one after another.
    /// </summary>
    public delegate IEnumerator<ITask> IteratorHandler();

    /// <summary>
    /// A queue of messages of type T; posting runs the handler of an active receiver, or queues.
    /// </summary>
    public class Port<T> : IPortInternal
    {
        private readonly object _sync = new object();
        private readonly Queue<T> _items = new Queue<T>();
        private readonly List<Receiver<T>> _receivers = new List<Receiver<T>>();
        private Action<object> _fallback;

        /// <summary>
        /// Hands the item to the first active receiver, or queues it until one is activated.
        /// </summary>
        public void Post(T item)
        {
            Receiver<T> taker = null;
            Action<object> fallback = null;
            lock (_sync)
            {
                int i = 0;
                while (taker == null && i < _receivers.Count)
                {
                    Receiver<T> receiver = _receivers[i];
                    if (receiver.TryClaim())
                    {
                        taker = receiver;
                        if (!receiver.Persist)
                            _receivers.RemoveAt(i);
                    }
                    else
                    {
                        // A failed claim means the receiver is spent (handled, or its choice fired).
                        _receivers.RemoveAt(i);
                    }
                }
                if (taker == null)
                {
                    if (_fallback == null)
                    {
                        _items.Enqueue(item);
                        return;
                    }
                    fallback = _fallback;
                }
            }
            if (taker != null)
                taker.Fire(item);
            else
                WorkQueue.Run(() => fallback(item));
        }

        Type IPortInternal.ItemType
        {
            get { return typeof(T); }
        }

        void IPortInternal.PostObject(object item)
        {
            Post((T)item);
        }

        void IPortInternal.SetFallback(Action<object> handler)
        {
            List<T> waiting;
            lock (_sync)
            {
                _fallback = handler;
                waiting = new List<T>(_items);
                _items.Clear();
            }
            foreach (T item in waiting)
            {
                T queued = item;
                WorkQueue.Run(() => handler(queued));
            }
        }

        /// <summary>
        /// Arms a receiver: it first takes queued items (one unless persistent), then waits for posts.
        /// </summary>
        internal void Register(Receiver<T> receiver)
        {
            List<T> taken = new List<T>();
            lock (_sync)
            {
                while (_items.Count > 0 && receiver.TryClaim())
                {
                    taken.Add(_items.Dequeue());
                    if (!receiver.Persist)
                        break;
                }
                if (!receiver.IsSpent)
                    _receivers.Add(receiver);
            }
            foreach (T item in taken)
                receiver.Fire(item);
        }

        internal void Unregister(Receiver<T> receiver)
        {
            lock (_sync)
            {
                _receivers.Remove(receiver);
            }
        }
    }

    /// <summary>
    /// Two ports under one object; converts implicitly to either port.
    /// </summary>
    public class PortSet<T0, T1> : IPortSetInternal
    {
        private readonly Port<T0> _p0 = new Port<T0>();
        private readonly Port<T1> _p1 = new Port<T1>();

        public void Post(T0 item)
        {
            _p0.Post(item);
        }

        public void Post(T1 item)
        {
            _p1.Post(item);
        }

        public static implicit operator Port<T0>(PortSet<T0, T1> portSet)
        {
            return portSet == null ? null : portSet._p0;
        }

        public static implicit operator Port<T1>(PortSet<T0, T1> portSet)
        {
            return portSet == null ? null : portSet._p1;
        }

        IPortInternal[] IPortSetInternal.Ports
        {
            get { return new IPortInternal[] { _p0, _p1 }; }
        }
    }

    /// <summary>
    /// Three ports under one object; converts implicitly to each port.
    /// </summary>
    public class PortSet<T0, T1, T2> : IPortSetInternal
    {
        private readonly Port<T0> _p0 = new Port<T0>();
        private readonly Port<T1> _p1 = new Port<T1>();
        private readonly Port<T2> _p2 = new Port<T2>();

        public void Post(T0 item)
        {
            _p0.Post(item);
        }

        public void Post(T1 item)
        {
            _p1.Post(item);
        }

        public void Post(T2 item)
        {
            _p2.Post(item);
        }

        public static implicit operator Port<T0>(PortSet<T0, T1, T2> portSet)
        {
            return portSet == null ? null : portSet._p0;
        }

        public static implicit operator Port<T1>(PortSet<T0, T1, T2> portSet)
        {
            return portSet == null ? null : portSet._p1;
        }

        public static implicit operator Port<T2>(PortSet<T0, T1, T2> portSet)
        {
            return portSet == null ? null : portSet._p2;
        }

        IPortInternal[] IPortSetInternal.Ports
        {
            get { return new IPortInternal[] { _p0, _p1, _p2 }; }
        }
    }

    /// <summary>
    /// Four ports under one object; converts implicitly to each port.
    /// </summary>
    public class PortSet<T0, T1, T2, T3> : IPortSetInternal
    {
        private readonly Port<T0> _p0 = new Port<T0>();
        private readonly Port<T1> _p1 = new Port<T1>();
        private readonly Port<T2> _p2 = new Port<T2>();
        private readonly Port<T3> _p3 = new Port<T3>();

        public void Post(T0 item)
        {
            _p0.Post(item);
        }

        public void Post(T1 item)
        {
            _p1.Post(item);
        }

        public void Post(T2 item)
        {
            _p2.Post(item);
        }

        public void Post(T3 item)
        {
            _p3.Post(item);
        }

        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3> portSet)
        {
            return portSet == null ? null : portSet._p0;
        }

        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3> portSet)
        {
            return portSet == null ? null : portSet._p1;
        }

        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3> portSet)
        {
            return portSet == null ? null : portSet._p2;
        }

        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3> portSet)
        {
            return portSet == null ? null : portSet._p3;
        }

        IPortInternal[] IPortSetInternal.Ports
        {
            get { return new IPortInternal[] { _p0, _p1, _p2, _p3 }; }
        }
    }

    /// <summary>
    /// Five ports under one object; converts implicitly to each port.
    /// </summary>
    public class PortSet<T0, T1, T2, T3, T4> : IPortSetInternal
    {
        private readonly Port<T0> _p0 = new Port<T0>();
        private readonly Port<T1> _p1 = new Port<T1>();
        private readonly Port<T2> _p2 = new Port<T2>();
        private readonly Port<T3> _p3 = new Port<T3>();
        private readonly Port<T4> _p4 = new Port<T4>();

        public void Post(T0 item)
        {
            _p0.Post(item);
        }

        public void Post(T1 item)
        {
            _p1.Post(item);
        }

        public void Post(T2 item)
        {
            _p2.Post(item);
        }

        public void Post(T3 item)
        {
            _p3.Post(item);
        }

        public void Post(T4 item)
        {
            _p4.Post(item);
        }

        public static implicit operator Port<T0>(PortSet<T0, T1, T2, T3, T4> portSet)
        {
            return portSet == null ? null : portSet._p0;
        }

        public static implicit operator Port<T1>(PortSet<T0, T1, T2, T3, T4> portSet)
        {
            return portSet == null ? null : portSet._p1;
        }

        public static implicit operator Port<T2>(PortSet<T0, T1, T2, T3, T4> portSet)
        {
            return portSet == null ? null : portSet._p2;
        }

        public static implicit operator Port<T3>(PortSet<T0, T1, T2, T3, T4> portSet)
        {
            return portSet == null ? null : portSet._p3;
        }

        public static implicit operator Port<T4>(PortSet<T0, T1, T2, T3, T4> portSet)
        {
            return portSet == null ? null : portSet._p4;
        }

        IPortInternal[] IPortSetInternal.Ports
        {
            get { return new IPortInternal[] { _p0, _p1, _p2, _p3, _p4 }; }
        }
    }

    /// <summary>
    /// A handler bound to a port; made by Arbiter.Receive, armed by Activate or by a choice.
    /// </summary>
    public abstract class ReceiverTask : ITask, IActivatable
    {
        private int _claimed;
        private Action _completed;

        internal ReceiverTask(bool persist)
        {
            Persist = persist;
        }

        internal bool Persist { get; private set; }

        internal ChoiceGroup Group { get; set; }

        /// <summary>
        /// True when this receiver may take a message now; a one-shot receiver is claimed once.
        /// </summary>
        internal bool TryClaim()
        {
            if (Group != null)
                return Group.TryFire();
            if (Persist)
                return true;
            return Interlocked.CompareExchange(ref _claimed, 1, 0) == 0;
        }

        internal bool IsSpent
        {
            get
            {
                if (Group != null)
                    return Group.HasFired;
                return !Persist && Volatile.Read(ref _claimed) == 1;
            }
        }

        internal void SetCompleted(Action completed)
        {
            _completed = completed;
        }

        /// <summary>
        /// Runs the completion (once), after the first handler has run.
        /// </summary>
        internal void Complete()
        {
            Action completed = Interlocked.Exchange(ref _completed, null);
            if (completed != null)
                completed();
        }

        internal abstract void Arm();

        internal abstract void Disarm();

        void IActivatable.Activate(Action completed)
        {
            SetCompleted(completed);
            Arm();
        }
    }

    /// <summary>
    /// Makes receivers and choices.
    /// </summary>
    public static class Arbiter
    {
        /// <summary>
        /// A receiver on the port; a non-persistent one handles a single message.
        /// </summary>
        public static ReceiverTask Receive<T>(bool persist, Port<T> port, Handler<T> handler)
        {
            if (port == null)
                throw new ArgumentNullException("port");
            if (handler == null)
                throw new ArgumentNullException("handler");
            return new Receiver<T>(persist, port, handler);
        }

        /// <summary>
        /// Handles the first message on either port of the set with its handler.
        /// </summary>
        public static ITask Choice<T0, T1>(PortSet<T0, T1> portSet, Handler<T0> handler0, Handler<T1> handler1)
        {
            return Choice(Receive(false, (Port<T0>)portSet, handler0), Receive(false, (Port<T1>)portSet, handler1));
        }

        /// <summary>
        /// The first receiver to fire wins; the others are dropped.
        /// </summary>
        public static ITask Choice(params ReceiverTask[] receivers)
        {
            return new ChoiceTask(receivers);
        }
    }

    /// <summary>
    /// Arming of a task; completed runs once the first handler of the task has run.
    /// </summary>
    internal interface IActivatable
    {
        void Activate(Action completed);
    }

    /// <summary>
    /// Untyped access to a port, used by the runtime.
    /// </summary>
    internal interface IPortInternal
    {
        Type ItemType { get; }

        void PostObject(object item);

        /// <summary>
        /// Handler for messages that find no active receiver (instead of queueing them).
        /// </summary>
        void SetFallback(Action<object> handler);
    }

    /// <summary>
    /// Untyped access to the ports of a port set, used by the runtime.
    /// </summary>
    internal interface IPortSetInternal
    {
        IPortInternal[] Ports { get; }
    }

    internal sealed class Receiver<T> : ReceiverTask
    {
        private readonly Port<T> _port;
        private readonly Handler<T> _handler;

        public Receiver(bool persist, Port<T> port, Handler<T> handler)
            : base(persist)
        {
            _port = port;
            _handler = handler;
        }

        internal override void Arm()
        {
            _port.Register(this);
        }

        internal override void Disarm()
        {
            _port.Unregister(this);
        }

        /// <summary>
        /// Runs the handler on a worker thread, then the completion.
        /// </summary>
        internal void Fire(T item)
        {
            WorkQueue.Run(() =>
            {
                if (Group != null)
                    Group.DisarmOthers(this);
                try
                {
                    _handler(item);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CCR: handler for " + typeof(T).Name + " failed: " + ex);
                    return;
                }
                Complete();
            });
        }
    }

    /// <summary>
    /// The receivers of one choice; only the first claim succeeds.
    /// </summary>
    internal sealed class ChoiceGroup
    {
        private readonly ReceiverTask[] _receivers;
        private int _fired;

        public ChoiceGroup(ReceiverTask[] receivers)
        {
            _receivers = receivers;
        }

        public bool HasFired
        {
            get { return Volatile.Read(ref _fired) == 1; }
        }

        public bool TryFire()
        {
            return Interlocked.CompareExchange(ref _fired, 1, 0) == 0;
        }

        public void DisarmOthers(ReceiverTask winner)
        {
            foreach (ReceiverTask receiver in _receivers)
            {
                if (receiver != winner)
                    receiver.Disarm();
            }
        }
    }

    internal sealed class ChoiceTask : ITask, IActivatable
    {
        private readonly ReceiverTask[] _receivers;

        public ChoiceTask(ReceiverTask[] receivers)
        {
            if (receivers == null || receivers.Length == 0)
                throw new ArgumentException("A choice needs at least one receiver", "receivers");
            _receivers = receivers;
        }

        public void Activate(Action completed)
        {
            ChoiceGroup group = new ChoiceGroup(_receivers);
            foreach (ReceiverTask receiver in _receivers)
            {
                receiver.Group = group;
                receiver.SetCompleted(completed);
            }
            foreach (ReceiverTask receiver in _receivers)
                receiver.Arm();
        }
    }

    /// <summary>
    /// The dispatcher: work items on the ThreadPool, and the stepping of iterators.
    /// </summary>
    internal static class WorkQueue
    {
        public static void Run(Action action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CCR: work item failed: " + ex);
                }
            });
        }

        public static void Activate(ITask task, Action completed)
        {
            IActivatable activatable = task as IActivatable;
            if (activatable == null)
                throw new ArgumentException("Unknown task type: " + (task == null ? "null" : task.GetType().FullName));
            activatable.Activate(completed);
        }

        /// <summary>
        /// Starts an iterator on a worker thread; it stops when it ends, throws, or stopped says so.
        /// </summary>
        public static void Spawn(IteratorHandler handler, Func<bool> stopped)
        {
            Run(() =>
            {
                IEnumerator<ITask> iterator = handler();
                if (iterator != null)
                    Step(iterator, stopped);
            });
        }

        private static void Step(IEnumerator<ITask> iterator, Func<bool> stopped)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = !stopped() && iterator.MoveNext();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CCR: iterator failed: " + ex);
                    more = false;
                }
                if (!more)
                {
                    iterator.Dispose();
                    return;
                }
                ITask task = iterator.Current;
                if (task == null)
                    continue;
                Activate(task, () => Step(iterator, stopped));
                return;
            }
        }
    }
}
