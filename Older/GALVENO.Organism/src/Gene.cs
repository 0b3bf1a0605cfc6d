using System; 
using System.Collections; 
using System.Reflection;
using System.Runtime.Serialization; 
using CI.Simulation;
namespace GALVENO.Organism 
{ 
    [DataContract]
    public abstract class Gene
    { 
        #region fields

        private GALVENO.Interfaces.IOrganism _organism;
        private GALVENO.Interfaces.ActionType _actionType;
        private bool _actioned=false;
        private GALVENO.Interfaces.IRequirementCollection _requirements;

        #endregion

        #region constructors
        
        public Gene(GALVENO.Interfaces.IOrganism organism, Guid guid)
        {
            //If organism doesnt exist thorw error
            if (organism == null)
                throw (new ArgumentException("Organism"));
            if (guid == Guid.Empty)
                throw (new ArgumentException("guid"));

            this.Organism = organism;
            this.Guid = guid;
        }
        
        #endregion
        
        #region publicMethods

        public abstract GALVENO.Interfaces.IGene Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism);
        public virtual bool Actionable()
        {
            if (this._requirements == null || this._requirements.Count == 0)
                throw (new DNAException("Requirement Collection is Empty(null)"));
            foreach (GALVENO.Interfaces.IRequirement requirement in this._requirements)
                if (!requirement.State())
                    return (false);
            return (true);
        }

        public static GALVENO.Interfaces.IGene CreateNewGene(double mutationRate, GALVENO.Interfaces.IOrganism organism)
        {
            if (organism == null)
                throw (new ArgumentException("Organism"));
            ArrayList concreteClasses = Globals.GetConcreteClasses(typeof(GALVENO.Interfaces.IGene));
            GALVENO.Interfaces.IGene gene;
            //Make sure were an implementation of IGene
            Type t = (Type)concreteClasses[GALVENO.Organism.Mutation.CollectionSelect(concreteClasses)];
            ConstructorInfo c = t.GetConstructor(new Type[] { typeof(GALVENO.Interfaces.IOrganism), typeof(Guid) });
            gene = c.Invoke(new Object[] { organism, Guid.NewGuid() }) as GALVENO.Interfaces.IGene;
         
            gene.Requirements = new RequirementCollection();
            gene.Requirements = gene.Requirements.Mutate(mutationRate, organism);
            //force mutate incase we were NOT root organisms gene, MUST mutate.
            gene = gene.Mutate(mutationRate, organism);
            return gene;
        }

        public virtual bool EqualsValueTypes(GALVENO.Interfaces.IGene gene)
        {
            if (gene == null)
                return (false);
            if (this.ActionType != gene.ActionType)
                return (false);
            if (this.Guid != gene.Guid)
                return (false);
            if (this.Requirements.Count != gene.Requirements.Count)
                return (false);
            foreach (GALVENO.Interfaces.IRequirement requirement in this.Requirements)
            {
                GALVENO.Interfaces.IRequirement r = gene.Requirements.Find(requirement.Guid);
                if (r == null)
                    return (false);
                if (!requirement.GetType().Equals(r.GetType()))
                    return (false);
                if (!requirement.EqualsValueTypes(r))
                    return (false);
            }
            return (true);
        }

        public abstract void Action();

        #endregion

        #region properties

        /// <summary>
        /// Get or Set the unqiue identification of this gene
        /// </summary>

        [DataMember]
        public Guid Guid
        {
            get; set;
        }
        /// <summary>
        /// Get or Set the organism that this Gene belongs to
        /// </summary>
        [DataMember]
        public GALVENO.Interfaces.IOrganism Organism
        {
            get { return (this._organism); }
            set { this._organism = value; }
        }
        /// <summary>
        /// Get or Set weither this gene represents an alive or dead action for the specified cell(s)
        /// </summary>
        [DataMember]
        public GALVENO.Interfaces.ActionType ActionType
        {
            get { return (this._actionType); }
            set { this._actionType = value; }
        }
        /// <summary>
        /// Get or Set wether the gene has been actioned (a new cell introduced or an existing destroyed)
        /// </summary>
        
        public bool Actioned
        {
            get { return (this._actioned); }
            set { this._actioned = value; }
        }
        /// <summary>
        /// Get or Set the genes requirements that have to be met before it can take action or not
        /// </summary>
        [DataMember]
        public GALVENO.Interfaces.IRequirementCollection Requirements
        {
            get { return (this._requirements); }
            set { this._requirements = value; }
        }

        #endregion
    }
}
