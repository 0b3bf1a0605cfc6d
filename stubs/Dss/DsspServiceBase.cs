/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): the base class of a
 * DSS service. The runtime (DssEnvironment) constructs the service, fills its main port and partner
 * fields, then calls Start. base.Start answers Drop and Get on the main port when no handler of the
 * service takes them; a dropped service's iterators stop at their next step.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    /// <summary>
    /// Base of a DSS service: start hook, iterators, receivers and timeouts on the CCR stand-in.
    /// </summary>
    public abstract class DsspServiceBase
    {
        private volatile bool _dropped;

        protected DsspServiceBase(DsspServiceCreationPort creationPort)
        {
        }

        /// <summary>
        /// The contract the runtime created this service for.
        /// </summary>
        internal string ContractIdentifier { get; set; }

        /// <summary>
        /// The value of the [ServicePort] field, set by the runtime before Start.
        /// </summary>
        internal object MainPort { get; set; }

        internal bool IsDropped
        {
            get { return _dropped; }
        }

        /// <summary>
        /// Called once by the runtime after the partners are set; the base arms the default handlers.
        /// </summary>
        protected virtual void Start()
        {
            IPortInternal dropPort = FindMainPort(typeof(DsspDefaultDrop));
            if (dropPort != null)
                dropPort.SetFallback(DefaultDropHandler);
            IPortInternal getPort = FindMainPort(typeof(IDsspGet));
            if (getPort != null)
                getPort.SetFallback(DefaultGetHandler);
        }

        /// <summary>
        /// Runs the iterator on a worker thread, activating each yielded task in turn.
        /// </summary>
        protected void SpawnIterator(IteratorHandler handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            WorkQueue.Spawn(handler, () => _dropped);
        }

        /// <summary>
        /// Arms the tasks (receivers or choices).
        /// </summary>
        protected void Activate(params ITask[] tasks)
        {
            foreach (ITask task in tasks)
                WorkQueue.Activate(task, null);
        }

        /// <summary>
        /// A port that receives DateTime.Now once the interval has passed.
        /// </summary>
        protected Port<DateTime> TimeoutPort(int milliseconds)
        {
            Port<DateTime> port = new Port<DateTime>();
            Task.Delay(Math.Max(0, milliseconds)).ContinueWith(t => port.Post(DateTime.Now));
            return port;
        }

        internal void RunStart()
        {
            Start();
        }

        /// <summary>
        /// Posts a Drop to the main port (when it carries one), waits for it, then marks the service
        /// dropped.
        /// </summary>
        internal void Drop(TimeSpan wait)
        {
            IPortInternal dropPort = FindMainPort(typeof(DsspDefaultDrop));
            if (dropPort != null && !_dropped)
            {
                DsspDefaultDrop drop = new DsspDefaultDrop();
                dropPort.PostObject(drop);
                drop.Done.WaitOne(wait);
            }
            _dropped = true;
        }

        private void DefaultDropHandler(object message)
        {
            _dropped = true;
            ((DsspDefaultDrop)message).Done.Set();
        }

        /// <summary>
        /// Answers the [ServiceState] field, transformed when the response port wants another type.
        /// </summary>
        private void DefaultGetHandler(object message)
        {
            object responsePort = ((IDsspGet)message).ResponsePort;
            FieldInfo stateField = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(f => f.IsDefined(typeof(ServiceStateAttribute), true));
            object state = stateField == null ? null : stateField.GetValue(this);
            if (state != null && PostTo(responsePort, state))
                return;
            object transformed;
            if (TransformBase.TryTransform(state, out transformed) && PostTo(responsePort, transformed))
                return;
            Fault fault = new Fault();
            fault.Reason = new[] { new FaultReasonText { Value = "No state of the wanted type in " + GetType().FullName } };
            PostTo(responsePort, fault);
        }

        /// <summary>
        /// The port of the main port (set) whose item type is, or implements, itemType.
        /// </summary>
        private IPortInternal FindMainPort(Type itemType)
        {
            return PortsOf(MainPort).FirstOrDefault(p => itemType.IsAssignableFrom(p.ItemType));
        }

        private static bool PostTo(object portOrPortSet, object item)
        {
            IPortInternal port = PortsOf(portOrPortSet).FirstOrDefault(p => p.ItemType.IsInstanceOfType(item));
            if (port == null)
                return false;
            port.PostObject(item);
            return true;
        }

        private static IPortInternal[] PortsOf(object portOrPortSet)
        {
            IPortSetInternal portSet = portOrPortSet as IPortSetInternal;
            if (portSet != null)
                return portSet.Ports;
            IPortInternal port = portOrPortSet as IPortInternal;
            return port == null ? new IPortInternal[0] : new[] { port };
        }
    }
}
