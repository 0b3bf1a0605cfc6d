/*
 * Abstract base for reproduction genes that adds a serialised mutation rate and an unserialised
 * child-organism slot to Gene; value equality checks the rate before deferring to the base
 * comparison.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Runtime.Serialization;

    using GALVENO.Interfaces;

    [DataContract]
    public abstract class GeneReproduction : Gene
    {
        public GeneReproduction(IOrganism organism, Guid guid)
            : base (organism, guid)       
        {
        }

        #region Properties

        [DataMember]
        public double MutationRate
        {
            get { return _mutationRate; }
            set { _mutationRate = value; }
        }

        private double _mutationRate;

        public IOrganism ChildOrganism
        {
            get { return _childOrganism; }
            set { _childOrganism = value; }
        }

        private IOrganism _childOrganism;

        #endregion

        #region Functions

        /// <summary>
        /// gene must be a GeneReproduction, because the cast throws InvalidCastException otherwise;
        /// differing rates return false before the base checks run.
        /// </summary>
        public override bool EqualsValueTypes(IGene gene)
        {
            if (this.MutationRate != ((GeneReproduction)gene).MutationRate)
            {
                return false;
            }

            return base.EqualsValueTypes(gene);
        }

        #endregion
    }
}
