namespace GALVENO.Mesopotamia
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.Serialization;
    using GALVENO.DAL;
    using GALVENO.Interfaces;
    using GALVENO.Organism;
    using GALVENO.WebService;

    /// <summary>
    /// Scenario restrictions:
    ///   i)   Scenario must have at least one iRobot specified

    /// Scenario state at load:
    ///  - FitterDAL contains master organism collection loaded from live DAL with:
    ///     - Organism structure initialized at serialisation from Live DAL
    ///     - Each Organism.Organisms assigned pointing to MSRB
    ///     - Each Organism.HostingEnvironment assigned pointing to msrb
    ///     - FitterDAL sorted by Organism.Creation
    ///  - FallBackOrganisms configured as per scenario file (not part of live organsims)

    /// Scenario Load:
    /// .   Clear MSRB.Organisms.Alive                                              scenario.Load
    /// .   All existing organisms loaded from fitter DAL with Live = false         scenario.Load
    /// .   Flagged as not-live but do not remove Organism.Organisms pointer        RestartHostingEnvironment
    ///         that remains pointing at current working fitter collection
    /// .   Add each Create DAL/Scenario organism into FitterAlive                  RestartHostingEnvironment 
    ///         with Organism.Organisms assigned FitterAlive
    /// .   FitterCollection added to Organisms Alive and set to Live 
    ///     via RestartHostingEnvironment->AddScenarioOrganisms 
    ///     and HostEnv.MSRBAddOrganismsAndSetLive            
    ///         (resetting existing ocll.Alive to Live=false 
    ///         and rebinding to FitterAlive)
    /// .   Scenario bounaries checked against scenario requirements                RestartHostingEnvironment - CompareEnvironmentUpdateRequirements
    /// </summary>
    [KnownType("GetKnownTypes")]
    [DataContract]
    public partial class Scenario : IScenario
    {
        protected readonly SimEnv SimEnv = SimEnv.Instance;

        [DataMember()]
        public string ScenarioName { get; set; }
        /// <summary>
        /// Manifest filename for assemblies to load at scenario load
        /// </summary>
        [DataMember()]
        public string ManifestFile { get; set; }
        [DataMember()]
        private string _hostingEnvironmentversionInformation = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public string HostingEnvironmentVersionInformation
        {
            get { return _hostingEnvironmentversionInformation; }
        }
        [DataMember()]
        public int MaxLoadCount { get; set; }
        [DataMember()]
        public int MaxSaveCount { get; set; }
        [DataMember()]
        public string ScenarioDescription { get; set; }

        [DataMember()]
        public float BoundryXRadiusMax { get; set; }
        [DataMember()]
        public float BoundryYRadiusMax { get; set; }
        [DataMember()]
        public float BoundryZRadiusMax { get; set; }
        [DataMember()]
        public string FitnessFunction { get; set; }
        [DataMember()]
        public string SimulationRestrictions { get; set; }
        private List<IScenarioEntityRequirements> _requiredOrganisms = new List<IScenarioEntityRequirements>();
        [DataMember()]
        public List<IScenarioEntityRequirements> RequiredOrganisms
        {
            get { return _requiredOrganisms; }
            set { _requiredOrganisms = value; }
        }
        private List<IOrganism> _fallBackOrganisms = new List<IOrganism>();
        [DataMember()]
        public List<IOrganism> FallBackOrganisms
        {
            get { return _fallBackOrganisms; }
            set { _fallBackOrganisms = value; }
        }
        [DataContract()]
        public class ScenarioEntityRequirements : IScenarioEntityRequirements
        {
            [DataMember()]
            public IPhysical OrganismType { get; set; }
            private List<ILocation> _locations = new List<ILocation>();
            [DataMember()]
            public List<ILocation> Locations
            {
                get { return _locations; }
                set { _locations = value; }
            }
            [DataMember()]
            public bool UseFallBackOnly { get; set; }
        }

        public IDAL ExternalOrganisms { get; set; }

        public static Type[] GetKnownTypes()
        {
            var types = new List<Type>();

            types.Add(typeof(ScenarioLocalXML));

            types.Add(typeof(ScenarioGrid));
            types.Add(typeof(Scenario));
            types.Add(typeof(Scenario.ScenarioEntityRequirements));
            types.Add(typeof(Scenario));
            types.Add(typeof(MSRBHost));
            types.Add(typeof(GALVENO.Organism.Organism));
            types.Add(typeof(OrganismCollection));
            types.Add(typeof(GeneCollection));
            types.Add(typeof(RequirementCollection));
            types.Add(typeof(DNA));
            types.Add(typeof(SimpleNeuralSystem));
            types.Add(typeof(CellCollection));
            types.Add(typeof(Location));
            types.Add(typeof(Cell));
            types.Add(typeof(ChromosomeCollection));
            types.Add(typeof(NeuronCollection));
            types.Add(typeof(SynapseCollection));
            types.Add(typeof(StepNeuron));
            types.Add(typeof(HBOffsetTime));
            types.Add(typeof(HBOffsetTimeCell));
            types.Add(typeof(IOSynapseValue));
            types.Add(typeof(iRobot));
            types.Add(typeof(Amoeba));
            types.Add(typeof(StepNeuron));
            types.Add(typeof(GeneReproductionAsexual));
            types.Add(typeof(GeneCellular));
            types.Add(typeof(Chromosome));
            types.Add(typeof(UseItOrLoseIt));
            types.Add(typeof(SimpleSynapse));

            types.Add(typeof(DALList));
            types.Add(typeof(SynapseIO));

            return types.ToArray<Type>();
        }

        protected void CopyScenario(IScenario source, IScenario destination)
        {
            try
            {
                destination.BoundryXRadiusMax = source.BoundryXRadiusMax;
                destination.BoundryYRadiusMax = source.BoundryYRadiusMax;
                destination.BoundryZRadiusMax = source.BoundryZRadiusMax;
                destination.ExternalOrganisms = source.ExternalOrganisms;
                destination.FallBackOrganisms = source.FallBackOrganisms;
                if (source.FitnessFunction != null)
                {
                    destination.FitnessFunction = source.FitnessFunction.Trim();
                }
                destination.ManifestFile = source.ManifestFile;
                destination.RequiredOrganisms = source.RequiredOrganisms;
                destination.ScenarioDescription = source.ScenarioDescription;
                destination.ScenarioName = source.ScenarioName;
                if (source.SimulationRestrictions != null)
                {
                    destination.SimulationRestrictions = source.SimulationRestrictions.Trim();
                }
                destination.MaxLoadCount = source.MaxLoadCount;
                destination.MaxSaveCount = source.MaxSaveCount;
            }
            catch (Exception ex)
            {
                SimEnv.TraceLogger.LogException("Exception copying scenario, setting destination to null",ex);
                destination = null;
            }

        }

        /// <summary>
        /// Compare's current DAL loaded organisms against information
        /// configured in scenario.xml - selecting acceptable organisms
        /// based on scenario and placing newly selected organisms in new
        /// local collection - appling scenario organism selection.
        /// Once determined finding nearest requested collection.
        /// 
        /// This function is not thread safe as it will change DAL information based FitterAlive
        ///     New Organism and DAL state:
        ///     
        ///     Organism.Organisms = pointer to FitterAlive
        ///     FitterAlive.Cell... = HostingEnvironmentPhysical.MSRB (orgnism information)
        ///     All New Organism.Live = true
        ///     
        ///     Caller to RestartHostingEnvironment->HostEnv.MSRBAddOrganismsAndSetLive
        ///     FitterAlive added to Organism.Organisms.Alive
        /// </summary>
        /// <param name="dalLoadedOrganisms"></param>
        /// <param name="hostingEnvironment"></param>
        /// <returns></returns>
        public SynchronizedCollection<IOrganism> CompareEnvironmentUpdateRequirements(IOrganismCollection dalLoadedOrganisms, IHostingEnvironment hostingEnvironment)
        {
            //
            // Verify arguments
            //

            if (dalLoadedOrganisms == null)
            {
                throw new ArgumentException("organisms");
            }
            if (hostingEnvironment == null)
            {
                throw new ArgumentException("hostingEnvironment");
            }

            //
            // Setup new alive list
            //
            var newAliveList = new SynchronizedCollection<IOrganism>();

            //
            // for each scenerio organism, find fittest live organisms and fallback if required
            //  - Verify scenario can be supported
            //  - Trim to determined number of organisms for this scenario
            //  - Set location for use by later
            //
            foreach (var requirement in RequiredOrganisms)
            {
                List<IOrganism> trimList = new List<IOrganism>();
                // first find organisms of this type alive within DAL
                List<IOrganism> fittestList = new List<IOrganism>();
                if (!requirement.UseFallBackOnly)
                {
                    AddOrganismsIfTheSameType(requirement, dalLoadedOrganisms.Alive, fittestList);
                }
                // Then search FallBackList
                if (fittestList.Count < requirement.Locations.Count)
                {
                    AddOrganismsIfTheSameType(requirement, FallBackOrganisms, fittestList);
                }
 
                // Verify scenario can be supported
                CheckForEnoughOrganisms(requirement, fittestList);

                // Trim to determined number of organisms for this scenario
                TrimIfToManyOrganisms(requirement, trimList, fittestList);

                // Set location for use by later
                SetOrganismLocations(newAliveList, requirement, trimList);
            }

            return newAliveList;
        }

        [Conditional("DEBUG")]
        private void OutputList(IEnumerable<IOrganism> newAliveList)
        {
            foreach (var org in newAliveList)
            {

            }
        }

        /// <summary>
        /// Assigns each selected organism the matching location
        /// requested in the scenario, adds it to the new alive list
        /// and resets its fitness value.
        /// </summary>
        /// <param name="newAliveList"></param>
        /// <param name="requirement"></param>
        /// <param name="trimList"></param>
        private static void SetOrganismLocations(SynchronizedCollection<IOrganism> newAliveList, IScenarioEntityRequirements requirement, IList<IOrganism> trimList)
        {
            for (int i = 0; i < trimList.Count; i++)
            {
                trimList[i].Location = requirement.Locations[i];
                newAliveList.Add(trimList[i]);
                //
                // Restart all organisms from the beginning
                //
                trimList[i].FitnessValue = 0;
            }
        }

        private static void TrimIfToManyOrganisms(IScenarioEntityRequirements requirement, ICollection<IOrganism> trimList, List<IOrganism> fittestList)
        {
            // Only used existing organisms, trim neccessary
            while (trimList.Count < requirement.Locations.Count)
            {
                IOrganism fittestOrganism = fittestList[GALVENO.Organism.Mutation.CollectionSelect(fittestList)];
                if (!trimList.Contains(fittestOrganism))
                {
                    trimList.Add(fittestOrganism);
                }
            }
        }

        private static void CheckForEnoughOrganisms(IScenarioEntityRequirements requirement, System.Collections.ICollection fittestList)
        {
            if (fittestList.Count < requirement.Locations.Count)
            {
                throw new Exception("Scenario DAL and Fallback organism collection does not have enough to meet the requirments");
            }
        }

        /// <summary>
        /// Adds organisms of the requirement's type from the check list
        /// to the output list, skipping organisms already present.
        /// </summary>
        /// <param name="requirement"></param>
        /// <param name="checkList"></param>
        /// <param name="outputList"></param>
        private void AddOrganismsIfTheSameType(IScenarioEntityRequirements requirement, IEnumerable<IOrganism> checkList, ICollection<IOrganism> outputList)
        {
            var organismType = requirement.OrganismType.GetType();
            foreach (var organism in checkList)
            {
                if (organismType.Equals(organism.Zygote().GetType()))
                {
                    var tmpOrganism = FindOrganismInFittestList(outputList, organism);
                    if (tmpOrganism != null)
                    {
                        SimEnv.TraceLogger.LogWarn("Duplicate Organisms found when seraching to add to Fittest list - CompareEnvironmentUpdateRequirements");
                        continue;
                    }

                    InitOrganismWithinEnviroment(organism);
                    outputList.Add(organism);
                }
            }
        }

        private void InitOrganismWithinEnviroment(IOrganism organism)
        {
            organism.HostingEnvironment = SimEnv.HostEnv;
            organism.Organisms = SimEnv.HostEnv.Organisms;
            organism.Energy = organism.InitEnergy;
            organism.CIET = organism.InitCIET;
        }

        private static IOrganism FindOrganismInFittestList(IEnumerable<IOrganism> fittestList, IOrganism organism)
        {
            return fittestList.FirstOrDefault(organismFind => organismFind.Guid == organism.Guid);
        }

        public bool EqualsValueTypes(IScenario scenario)
        {
            if (scenario == null)
            {
                return false;
            }

            if (this.BoundryXRadiusMax != scenario.BoundryXRadiusMax)
            {
                return false;
            }
            if (this.BoundryYRadiusMax != scenario.BoundryYRadiusMax)
            {
                return false;
            }
            if (this.BoundryZRadiusMax != scenario.BoundryZRadiusMax)
            {
                return false;
            }
            if (this.MaxLoadCount != scenario.MaxLoadCount)
            {
                return false;
            }
            if (this.MaxSaveCount != scenario.MaxSaveCount)
            {
                return false;
            }
            if (this.ManifestFile != scenario.ManifestFile)
            {
                return false;
            }
            if (this.ScenarioDescription != scenario.ScenarioDescription)
            {
                return false;
            }
            if (this.ScenarioName != scenario.ScenarioName)
            {
                return false;
            }

            if (this.FitnessFunction != scenario.FitnessFunction)
            {
                return false;
            }

            if (this.SimulationRestrictions != scenario.SimulationRestrictions)
            {
                return false;
            }

            if (this.RequiredOrganisms.Count != scenario.RequiredOrganisms.Count)
            {
                return false;
            }
            else
            {
                if (!EqualsRequirements(scenario))
                {
                    return false;
                }
            }

            if (this.FallBackOrganisms.Count != scenario.FallBackOrganisms.Count)
            {
                return false;
            }
            else
            {
                if (!EqualsFallBackOrganisms(scenario))
                {
                    return false;
                }
            }

            return true;
        }

        private bool EqualsRequirements(IScenario scenario)
        {
            foreach (Scenario.ScenarioEntityRequirements requirements in this.RequiredOrganisms)
            {
                IScenarioEntityRequirements correspondingRequirements = null;
                foreach (Scenario.ScenarioEntityRequirements otherRequirements in scenario.RequiredOrganisms)
                {
                    if (otherRequirements.OrganismType.GetType() == requirements.OrganismType.GetType())
                    {
                        correspondingRequirements = otherRequirements;
                        break;
                    }
                }
                if (correspondingRequirements == null)
                {
                    return false;
                }

                if (requirements.UseFallBackOnly != correspondingRequirements.UseFallBackOnly)
                {
                    return false;
                }

                if (requirements.Locations.Count != correspondingRequirements.Locations.Count)
                {
                    return false;
                }

                foreach (ILocation requirementLocation in requirements.Locations)
                {
                    bool foundLocation = false;
                    foreach (ILocation correspondingLocation in correspondingRequirements.Locations)
                    {
                        if (requirementLocation.XAxis == correspondingLocation.XAxis
                            && requirementLocation.YAxis == correspondingLocation.YAxis
                            && requirementLocation.ZAxis == correspondingLocation.ZAxis
                            && requirementLocation.XRadius == correspondingLocation.XRadius
                            && requirementLocation.YRadius == correspondingLocation.YRadius
                            && requirementLocation.ZRadius == correspondingLocation.ZRadius)
                        {
                            foundLocation = true;
                            break;
                        }
                    }
                    if (!foundLocation)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool EqualsFallBackOrganisms(IScenario scenario)
        {
            foreach (IOrganism fallbackOrganism in this.FallBackOrganisms)
            {
                IOrganism correspondingFallbackOrganism = null;
                foreach (IOrganism otherFallbackOrganism in scenario.FallBackOrganisms)
                {
                    if (fallbackOrganism.Guid.Equals(otherFallbackOrganism.Guid))
                    {
                        correspondingFallbackOrganism = otherFallbackOrganism;
                        break;
                    }
                }
                if (correspondingFallbackOrganism == null)
                {
                    return false;
                }
                if (!fallbackOrganism.EqualsValueTypes(correspondingFallbackOrganism))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
