using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
    [DataContract(IsReference = true)]
    public class StepNeuron : Neuron
    {
        public StepNeuron(long thresholdValue, INeuralSystem neuralSystem, Guid guid)
            :base(thresholdValue,neuralSystem,guid)
        {
        }

        public StepNeuron(IOrganism organism, Guid guid)
            :this(0, organism.NeuralSystem, guid)
        {
        }

        public override bool ActivationFunction(uint neuralSystemHB)
        {
            #region Summation
            long sum = 0;
            bool activated = false;
            foreach (ISynapse input in InputSynapse)
            {
                input.Evaluate(neuralSystemHB);
                try
                {
                    sum = checked(sum + input.OutputValue);
                }
                catch (ArithmeticException e)
                {

                    // Test for overflow and underflow conditions. Note that overflow is 
                    // having a large positive number + a large positive number = a negative number
                    // and underflow is the opposite. 
                    if (sum > 0 && input.OutputValue > 0) sum = Int64.MaxValue;
                    if (sum < 0 && input.OutputValue < 0) sum = Int64.MinValue;

                    System.Console.WriteLine("Exception calculating input sum of neuron {0}", e);
                }
            }
            #endregion
            #region Firing
            SummedInputValue = sum;
            if (sum >= ThresholdValue)
            {
                // Output synapses listen to this neuron's activation and pass the sum on
                ActivationEventNotifier(sum);
                activated = true;
            }
            #endregion

            #region Learning
            foreach (ISynapse input in InputSynapse)
            {
                if (input.LearningRule != null)
                    input.LearningRule.TargetNeuronFired( activated);
            }
            #endregion

            RaiseActivationFunctionComplete();
            return activated;
        }

        /// <summary>
        /// An input arrived: the neuron waits for the next evaluation of its neural system
        /// </summary>
        public override void FireInput(long inputValue)
        {
            NeuralSystem.AddToWaitingList(this);
        }

        #region ToString
        public override string ToString(string value)
        {
            StringBuilder b = new StringBuilder();
            b.Append("StepNeuron" + Environment.NewLine);
            b.Append(base.ToString());
            return b.ToString();
        }

        public override string ToString()
        {
            return "Step Neuron";
        }
        #endregion

        public override bool EqualsValueTypes(ICell cell)
        {
            return base.EqualsValueTypes(cell);
        }
    }
}
