using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
  /// <summary>
  ///   Concrete learning rule that look at value of the synaptic weight during training and if there is a change take the delta and loss rate to update the weight.
  ///   Note: If the weight passses through 0, then the weight is set to 0
  /// </summary>
  [DataContract(IsReference = true)]
  public class UseItOrLoseIt : LearningRule, ILearningRule
  {
    #region Constructors (1)
    /// <summary>
    ///   Initializes a new instance of the <see cref = "UseItOrLoseIt" /> class.
    /// </summary>
    /// <param name = "gainLR">The gain learning rate.</param>
    /// <param name = "loseLR">The lost learning rate.</param>
    /// <param name="synapse">The synapse.</param>
    /// <param name="guid">The guid.</param>
    public UseItOrLoseIt(double gainLR, double loseLR, ISynapse synapse, Guid guid)
    {
      if (guid == Guid.Empty)
      {
        throw new ArgumentException("guid");
      }

      if (synapse == null)
      {
        throw new ArgumentException("synapse");
      }

      _synapse = synapse;
      _synapse.LearningRule = this;
      Guid = guid;
      _gainLearningRate = gainLR;
      _lossLearningRate = loseLR;
    }
    #endregion

    #region Public Methods
    /// <summary>
    ///   Targets the neuron fired.
    /// </summary>
    /// <param name="fired">if set to <c>true</c> [fired].</param>
    public void TargetNeuronFired(bool fired)
    {
      var delta = 0.0;
      var currWeight = _synapse.InputWeight;
      var isNegWeight = Math.Sign(_synapse.InitInputWeight) < 0; // sign method returns -1 for neg values

      // step 1: update weight  
      if (fired)
      {
        delta += _gainLearningRate;
      }
      else
      {
        delta -= _lossLearningRate;
      }

      if (isNegWeight)
        delta *= -1; // multiply by negative numbers for negative weights

      _synapse.InputWeight += delta;

      // step 2: check for zero crossing and set weight to 0
      if ((_synapse.InputWeight > 0 && isNegWeight != false) ||
          (_synapse.InputWeight < 0 && isNegWeight != true))
      {
        _synapse.InputWeight = 0;
      }
    }

    /// <summary>
    ///   Mutates the specified mutation rate.
    /// </summary>
    /// <param name="mutationRate">The mutation rate.</param>
    /// <param name="childSynapse">The synapse.</param>
    /// <returns></returns>
    public ILearningRule Mutate(double mutationRate, ISynapse childSynapse)
    {
      return new UseItOrLoseIt(
        Mutation.MutateCrawlOrLeap(GainLearningRate, mutationRate),
        Mutation.MutateCrawlOrLeap(LossLearningRate, mutationRate), childSynapse, Guid);
    }
    #endregion
  }
}
