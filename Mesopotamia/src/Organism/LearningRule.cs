using System;
using System.Runtime.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
  /// <summary>
  ///   A concrete learning rule.  Learning rules are used by the <see cref="Synapse" /> class to
  ///   train itself based on it's input and output.
  /// </summary>
  [DataContract(IsReference = true)]
  public abstract class LearningRule
  {
    #region Properties
    /// <summary>
    ///   Gets the gain learning rate.
    /// </summary>
    /// <value>The gain learning rate.</value>
    public double GainLearningRate
    {
      get { return _gainLearningRate; }
    }

    /// <summary>
    ///   Gets the loss learning rate.
    /// </summary>
    /// <value>The loss learning rate.</value>
    public double LossLearningRate
    {
      get { return _lossLearningRate; }
    }

    /// <summary>
    ///   Gets or sets the Guid.
    /// </summary>
    /// <value>The Guid.</value>
    [DataMember]
    public Guid Guid { get; set; }

    /// <summary>
    ///   Gets the simulation env.
    /// </summary>
    /// <value>The simulation env.</value>
    protected static SimEnv SimEnv
    {
      get { return SimEnv.Instance; }
    }
    #endregion

    #region Public Methods

    /// <summary>
    ///   Creates the new learning rule.
    /// </summary>
    /// <param name="mutationRate">The mutation rate.</param>
    /// <param name="childSynapse">The child synapse.</param>
    /// <returns></returns>
    public static ILearningRule CreateNewLearningRule(double mutationRate, ISynapse childSynapse)
    {
      if (childSynapse == null)
      {
        throw new ArgumentException("synapse");
      }

      // get a list of all concretes in this assembly
      var concreteClasses = Globals.GetConcreteClasses(typeof (ILearningRule));

      // randomly select one of the concretes to construct
      var learningRuleType = (Type) concreteClasses[Mutation.CollectionSelect(concreteClasses)];

      // the constructor parameters
      var types = new[] {typeof (double), typeof (double), typeof (ISynapse), typeof (Guid)};

      // get the constructor info    
      var constructorInfo = learningRuleType.GetConstructor(types);

      // the initialization parameters
      var parameters = new object[]
      {
        Mutation.MutateCrawlOrLeap(0d, mutationRate),
        Mutation.MutateCrawlOrLeap(0d, mutationRate),
        childSynapse, Guid.NewGuid()
      };

      // invoke the constructor to create a new instance
      var learnRule = constructorInfo.Invoke(parameters) as ILearningRule;

      // mutate the new learning rule
      learnRule = learnRule.Mutate(mutationRate, childSynapse);

      return learnRule;
    }

    /// <summary>
    ///   Determines whether the val types of the <paramref name="learningRule" /> are the same.
    /// </summary>
    /// <param name="learningRule">The learning rule.</param>
    /// <returns>
    ///   <c>true</c> if the val types are the same; otherwise, <c>false</c>.
    /// </returns>
    public bool EqualsValueTypes(ILearningRule learningRule)
    {
      if (learningRule == null)
      {
        return false;
      }

      if (GainLearningRate != learningRule.GainLearningRate)
      {
        return false;
      }

      if (LossLearningRate != learningRule.LossLearningRate)
      {
        return false;
      }

      if (Guid != learningRule.Guid)
      {
        return false;
      }

      return true;
    }

    #endregion

    #region Fields
    [DataMember] protected double _gainLearningRate;
    [DataMember] protected double _lossLearningRate;
    [DataMember] protected ISynapse _synapse;
    #endregion
  }
}
