namespace GALVENO.Organism
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Reflection;
    
    using GALVENO.Interfaces;

    /// <summary>
    /// Allows an organism to produce an exact replica of the current organism which may be suject to mutation
    /// </summary>
    [DataContract]
    public class GeneReproductionAsexual : GeneReproduction, IGene
    {
        #region Constructors

        public GeneReproductionAsexual(IOrganism organism, Guid guid)
            : base(organism, guid)
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Checks requirements and where matched allows a child organism to be createda via asexual reproduction
        /// </summary>
        public override void Action()
        {
            if (!Organism.HostingEnvironment.HostingEnvironmentPhysical.Registered(Organism))
            {
                SimEnv.TraceLogger.LogWarn("Unable action Asexual Gene as the parent does not exist in the physical environment yet");
                return;
            }

            // Not enough energy to reproduce
            if (Organism.Energy <= Organism.InitEnergy)
            {
                return;
            }

            // Create the new organism from the copy constructor using the exact same attributes as this
            var newOrganism = new GALVENO.Organism.Organism(this.Organism.HostingEnvironment, Guid.NewGuid(), this.Organism.InitEnergy, this.Organism.InitCIET);

            // Reference parent organism to the child
            newOrganism.ParentOrganisms.Add(this.Organism);            

            while (this.Organism.Organisms.Find(newOrganism.Guid) != null)
            {
                newOrganism.Guid = Guid.NewGuid();
            }

            // If neural system at the organism level mutate it
            if (this.Organism.NeuralSystem != null)
            {
                newOrganism.NeuralSystem = (INeuralSystem)this.Organism.NeuralSystem.GetType().GetConstructor(new Type[] { this.Organism.GetType() }).Invoke(new Object[] { newOrganism });
            }
            newOrganism.Cells = this.Organism.Cells.Mutate(0.0, newOrganism);

            if (newOrganism.NeuralSystem != null)
            {
                newOrganism.NeuralSystem.Mutate(MutationRate, Organism);
            }

            newOrganism.DNA = Organism.DNA.Mutate(MutationRate, newOrganism);
            newOrganism.DNA.UpdateMutatedCells(newOrganism.Cells);

            // Position organism based upon last horizontal plane offset by twice its Y-Radius (to be on top of parent)
            // Further separation checked by movement resolution
            newOrganism.Location = new Location(Organism.Location.XAxis, Organism.Location.YAxis + (Organism.Location.YRadius * 2.0F), Organism.Location.ZAxis, Organism.Location.XRadius, Organism.Location.YRadius, Organism.Location.ZRadius);

            // Register into the collection
            newOrganism.Organisms = this.Organism.Organisms;
            Organism.Organisms.AliveAdd(newOrganism);

            // The child receives its energy directly and the energy is removed from the parent 
            newOrganism.Energy = Organism.InitEnergy;
            Organism.Energy -= Organism.InitEnergy;
            newOrganism.CIET = Organism.CIET;

            if (newOrganism.HostingEnvironment.Simulation != null)
            {
                newOrganism.HostingEnvironment.Simulation.FitnessChecking(newOrganism);
                newOrganism.HostingEnvironment.Simulation.RestrictionChecking(Organism.HostingEnvironment);
            }
        }

        public override IGene Mutate(double mutationRate, IOrganism childOrganism)
        {
            if (childOrganism == null)
            {
                throw new ArgumentException("Organism");
            }

            return new GeneReproductionAsexual(childOrganism, Guid)
            {
                Requirements = Requirements.Mutate(mutationRate, childOrganism),
                MutationRate = Mutation.Mutate(mutationRate, mutationRate)
            };
        }

        #endregion
    }
}
