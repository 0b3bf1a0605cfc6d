using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Reflection;
using System.Xml.Serialization;
using GALVENO.Interfaces;

namespace GALVENO.Organism
{
	/// <summary>
	/// Learning Rule abstract.
	/// </summary>
	[DataContract (IsReference = true)]
	public abstract class LearningRule
	{
		#region Properties

		/// <summary>
		/// Gets the gain learning rate.
		/// </summary>
		/// <value>
		/// The gain learning rate.
		/// </value>
		public double GainLearningRate
		{
			get { return this._gainLearningRate; }
		}

		[DataMember]
		protected double _gainLearningRate;

		/// <summary>
		/// Gets the lose learning rate.
		/// </summary>
		/// <value>
		/// The lose learning rate.
		/// </value>
		public double LossLearningRate
		{
			get { return this._lossLearningRate; }
		}

		[DataMember]
		protected double _lossLearningRate;

		/// <summary>
		/// Gets the synapse.
		/// </summary>
		/// <value>
		/// The synapse.
		/// </value>
		[DataMember]
		protected ISynapse _synapse;

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>
		/// The GUID.
		/// </value>
		[DataMember]
		public Guid Guid { get; set;}

		#endregion

		#region Static and Override Methods

		/// <summary>
		/// Creates the new learning rule.
		/// </summary>
		public static ILearningRule CreateNewLearningRule (double mutationRate, ISynapse childSynapse)
		{
			if (childSynapse == null)
			{
				throw new ArgumentException ("synapse");
			}

			ArrayList _learningRuleImplementations = Globals.GetConcreteClasses (typeof(ILearningRule));
			ILearningRule _newLearningRule;

			// Choose with method to call using Mutation Range to chose
			Type _selectedLearningRuleType = _learningRuleImplementations[Mutation.CollectionSelect(_learningRuleImplementations)] as Type;

			ConstructorInfo _selectedLearningRuleConstructionInfo = _selectedLearningRuleType.GetConstructor(new Type[] { typeof(double), typeof(double), typeof(ISynapse), typeof(Guid) });

			_newLearningRule = _selectedLearningRuleConstructionInfo.Invoke (new object[] { Mutation.Mutate (0d, mutationRate), Mutation.Mutate (0d, mutationRate), childSynapse, Guid.NewGuid () } ) as ILearningRule;
			// Mutate the one created
			_newLearningRule = _newLearningRule.Mutate (mutationRate, childSynapse);

			return _newLearningRule;
		}

		/// <summary>
		/// Equals the value types.
		/// </summary>
		public bool EqualsValueTypes (ILearningRule learningRule)
		{
			// Value Comparison
			if (learningRule == null)
			{
				return false;
			}

			if (this.GainLearningRate != learningRule.GainLearningRate)
			{
				return false;
			}

			if (this.LossLearningRate != learningRule.LossLearningRate)
			{
				return false;
			}

			if (this.Guid != learningRule.Guid)
			{
				return false;
			}

			return true;
		}

		#endregion
	}
}
