/*
 * Named synapse endpoint identified by its Guid. FireInput records the incoming value for display
 * and raises ActivationEvent to subscribers. Reset clears the displayed value at a heartbeat
 * boundary unless the value was set after the previous reset. Equality and hashing depend only on
 * the Guid, and Dispose drops all event subscribers.
 */
using System;
using System.Runtime.Serialization;

namespace GALVENO.Organism
{
    [DataContract(IsReference = true)]
    public class SynapseIO : ISynapticConnection, IDisposable
    {
        #region Properties

        [DataMember]
        public string BindingName { get; private set; }

        [DataMember]
        public string ShortName { get; private set; }

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public Guid Guid { get; private set; }

        long _currentDisplayValue;
        /// <summary>
        /// Heartbeat stamp taken when the display value was last written; Reset compares it to
        /// decide whether the value is stale.
        /// </summary>
        long _currentValueHBReset;

        public long CurrentDisplayValue
        {
            get { return _currentDisplayValue; }
            private set
            {
                // Stamps the write with lastNHBReset, which is one past the heartbeat given to the
                // most recent Reset.
                _currentValueHBReset = lastNHBReset;
                _currentDisplayValue = value;
            }
        }


        long lastNHBReset = 0;
        #endregion


        #region Events exposed for SimSynapseInterfaceL0

        public event Action<long> ActivationEvent;

        #endregion

        #region Constructors, Creation and Destruction

        public SynapseIO(string bindingName, string shortName, string description, Guid guid)
        {
            BindingName = bindingName;
            ShortName = shortName;
            Description = description;
            Guid = guid;
        }

        public override string ToString()
        {
            return BindingName;
        }
        #endregion

        #region Event Handling

        public void FireInput(long inputValue)
        {
            CurrentDisplayValue = inputValue;

            // Copied to a local so a subscriber removed between the null check and the call cannot
            // cause a null invocation.
            Action<long> handler = ActivationEvent;
            if (handler != null) handler(inputValue);
        }

        public void Reset(long neuralHB)
        {
            // Example: Reset(5) sets lastNHBReset to 6, and a later FireInput stamps 6, so
            // Reset(6) keeps the value while Reset(7) clears it. A value never written since
            // construction has stamp 0 and is cleared by any positive heartbeat.
            if (_currentValueHBReset < neuralHB)
            {
              _currentDisplayValue = 0;
            }
            lastNHBReset = neuralHB+1;
        }

        public void Dispose()
        {
            ActivationEvent = null;
        }

        public override bool Equals(object synapseIO)
        {
            if (ReferenceEquals(null, synapseIO)) return false;
            if (ReferenceEquals(this, synapseIO)) return true;
            // Only an object whose runtime type is exactly SynapseIO is compared by Guid, so an
            // instance of a derived type is equal only to itself.
            if (synapseIO.GetType() != typeof(SynapseIO)) return false;
            return ((SynapseIO)synapseIO).Guid.Equals(Guid);
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }

        #endregion

    }
}
