/*
 * Holds an organism's neurons and synapses and drives their evaluation in rounds. Neurons are
 * queued with AddToWaitingList; Evaluate snapshots the queue, resets the IO endpoints for a new
 * heartbeat and runs each queued neuron's activation with that heartbeat, recording it in
 * ProcessedNeuronList. AddNeuron and DelNeuron keep the synapse collection in step with the
 * neurons and raise NeuralSystemUpdateHandler. Mutate grows synapses on the neurons only, and
 * AddNeuron later registers them. The waiting list is guarded by a lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    /// <summary>
    /// An organism's neural system. Each evaluation runs the neurons that received input since the
    /// last one; the neurons they fire wait for the next evaluation.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SimpleNeuralSystem : INeuralSystem
    {
        private NeuronCollection _waitingNeuralList;
        private NeuronCollection _processedNeuronList;
        /// <summary>
        /// Counts evaluations; Evaluate increments it before use, so the first evaluation passes 1
        /// to the IO resets and activations.
        /// </summary>
        private uint _neuralHeartbeat;

        public SimpleNeuralSystem(IOrganism organism)
        {
            Organism = organism;
            Neurons = new NeuronCollection();
            Synapses = new SynapseCollection();
        }

        [DataMember]
        public IOrganism Organism { get; set; }

        [DataMember]
        public INeuronCollection Neurons { get; private set; }

        [DataMember]
        public ISynapseCollection Synapses { get; private set; }

        /// <summary>
        /// Created on first use because these lists are not data members and so start out null
        /// after deserialization.
        /// </summary>
        public INeuronCollection WaitingNeuralList
        {
            get { return _waitingNeuralList ?? (_waitingNeuralList = new NeuronCollection()); }
        }

        public INeuronCollection ProcessedNeuronList
        {
            get { return _processedNeuronList ?? (_processedNeuronList = new NeuronCollection()); }
        }

        public event Action NotifyEvaluationStart;

        public event Action NotifyEvaluationStop;

        public event Action NeuralSystemUpdateHandler;

        public void Evaluate()
        {
            Raise(NotifyEvaluationStart);

            INeuron[] waiting;
            // The queue is copied and cleared in one locked step, so neurons queued while this
            // round runs go to the next round instead of being lost or run twice.
            lock (this)
            {
                waiting = WaitingNeuralList.ToArray();
                WaitingNeuralList.Clear();
            }

            _neuralHeartbeat++;
            var ioManifest = Organism.GetIOManifest();
            if (ioManifest != null)
            {
                foreach (SynapseIO synapseIO in ioManifest) synapseIO.Reset(_neuralHeartbeat);
            }
            ProcessedNeuronList.Clear();
            foreach (INeuron neuron in waiting)
            {
                neuron.ActivationFunction(_neuralHeartbeat);
                ProcessedNeuronList.Add(neuron);
            }

            Raise(NotifyEvaluationStop);
        }

        public void AddToWaitingList(INeuron neuron)
        {
            lock (this)
            {
                // Only neurons already in Neurons are queued, and a neuron that is already waiting
                // is not added twice.
                if (Neurons.Contains(neuron) && !WaitingNeuralList.Contains(neuron))
                {
                    WaitingNeuralList.Add(neuron);
                }
            }
        }

        public void AddNeuron(INeuron neuron)
        {
            if (Neurons.Contains(neuron)) return;
            Neurons.Add(neuron);
            // Synapses are matched by guid, so a synapse shared by two neurons is registered once.
            foreach (ISynapse synapse in neuron.InputSynapse.Concat(neuron.OutputSynapse))
            {
                if (Synapses.Find(synapse.Guid) == null) Synapses.Add(synapse);
            }
            Raise(NeuralSystemUpdateHandler);
        }

        public void DelNeuron(INeuron neuron)
        {
            lock (this)
            {
                // Dequeued first, so the next Evaluate snapshot cannot contain the removed neuron.
                WaitingNeuralList.Remove(neuron);
            }
            Neurons.Remove(neuron);
            // Every synapse on the neuron leaves the collection, including those that also join it
            // to other neurons.
            foreach (ISynapse synapse in neuron.InputSynapse.Concat(neuron.OutputSynapse))
            {
                Synapses.Remove(synapse);
            }
            Raise(NeuralSystemUpdateHandler);
        }

        /// <summary>
        /// Mutates the (copied) network of a child: at the mutation rate it grows a new synapse,
        /// with a learning rule, between two of its neurons or a neuron and one of its inputs and outputs;
        /// it joins the neural system's synapses when its neuron is born.
        /// </summary>
        public void Mutate(double mutationRate, IOrganism parentOrganism)
        {
            if (!Mutation.MutateState(mutationRate)) return;

            INeuronCollection neurons = Organism.Cells.Neurons();
            if (neurons.Count == 0) return;

            // Neurons come from the organism's cells, not from the Neurons property. The partner
            // is drawn from the neurons plus the IO endpoints, so it can be the chosen neuron
            // itself, giving a self-connection.
            var endpoints = new List<ISynapticConnection>(neurons);
            var ioManifest = Organism.GetIOManifest();
            if (ioManifest != null) endpoints.AddRange(ioManifest);
            INeuron neuron = neurons[Mutation.RangeSelect(0, neurons.Count)];
            ISynapticConnection other = endpoints[Mutation.CollectionSelect(endpoints)];

            var synapse = new SimpleSynapse(Guid.NewGuid(), this);
            synapse.InitInputWeight = synapse.InputWeight = Mutation.Mutate(0d, 1d);
            LearningRule.CreateNewLearningRule(mutationRate, synapse);
            // One coin flip picks the direction: the partner feeds the neuron, or the neuron feeds
            // the partner. Only a neuron partner records the synapse in its own lists; an IO
            // endpoint is linked only through the synapse's events.
            if (Mutation.Mutate5050())
            {
                synapse.AddSynapticConnectionSource(other);
                synapse.AddSynapticConnectionTarget(neuron);
                neuron.InputSynapse.Add(synapse);
                if (other is INeuron) ((INeuron)other).OutputSynapse.Add(synapse);
            }
            else
            {
                synapse.AddSynapticConnectionSource(neuron);
                synapse.AddSynapticConnectionTarget(other);
                neuron.OutputSynapse.Add(synapse);
                if (other is INeuron) ((INeuron)other).InputSynapse.Add(synapse);
            }
        }

        private static void Raise(Action handler)
        {
            if (handler != null) handler();
        }

        public override string ToString()
        {
            return string.Format("Neurons : {0} Synapses : {1}", Neurons.Count, Synapses.Count);
        }

        public void Dispose()
        {
            NotifyEvaluationStart = null;
            NotifyEvaluationStop = null;
            NeuralSystemUpdateHandler = null;
            // The loops run over copies, so a Dispose call that changes these collections does not
            // break the iteration.
            foreach (INeuron neuron in Neurons.ToArray())
            {
                neuron.Dispose();
            }
            foreach (ISynapse synapse in Synapses.ToArray())
            {
                synapse.Dispose();
            }
        }
    }
}
