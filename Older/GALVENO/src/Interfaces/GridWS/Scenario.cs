namespace GALVENO.Interfaces.GridWS
{
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Scenario", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Mesopotamia")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioLocalXML))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioGrid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario.ScenarioEntityRequirements))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(iRobot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Amoeba))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Chromosome))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Gene))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCellular))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproduction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DNA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleNeuralSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Requirement))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequirementCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ChromosomeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Organism))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StepNeuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Neuron))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NeuronCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LearningRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleSynapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Synapse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Location))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DALList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrganismCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CellCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Cell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MSRBHost))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UseItOrLoseIt))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComparisonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IOSynapseValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTimeCell))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    public partial class Scenario : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float BoundryXRadiusMaxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float BoundryYRadiusMaxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private float BoundryZRadiusMaxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] FallBackOrganismsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FitnessFunctionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ManifestFileField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] RequiredOrganismsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScenarioDescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScenarioNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SimulationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _hostingEnvironmentversionInformationField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public float BoundryXRadiusMax
        {
            get
            {
                return this.BoundryXRadiusMaxField;
            }
            set
            {
                if ((this.BoundryXRadiusMaxField.Equals(value) != true))
                {
                    this.BoundryXRadiusMaxField = value;
                    this.RaisePropertyChanged("BoundryXRadiusMax");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public float BoundryYRadiusMax
        {
            get
            {
                return this.BoundryYRadiusMaxField;
            }
            set
            {
                if ((this.BoundryYRadiusMaxField.Equals(value) != true))
                {
                    this.BoundryYRadiusMaxField = value;
                    this.RaisePropertyChanged("BoundryYRadiusMax");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public float BoundryZRadiusMax
        {
            get
            {
                return this.BoundryZRadiusMaxField;
            }
            set
            {
                if ((this.BoundryZRadiusMaxField.Equals(value) != true))
                {
                    this.BoundryZRadiusMaxField = value;
                    this.RaisePropertyChanged("BoundryZRadiusMax");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] FallBackOrganisms
        {
            get
            {
                return this.FallBackOrganismsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FallBackOrganismsField, value) != true))
                {
                    this.FallBackOrganismsField = value;
                    this.RaisePropertyChanged("FallBackOrganisms");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FitnessFunction
        {
            get
            {
                return this.FitnessFunctionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FitnessFunctionField, value) != true))
                {
                    this.FitnessFunctionField = value;
                    this.RaisePropertyChanged("FitnessFunction");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManifestFile
        {
            get
            {
                return this.ManifestFileField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ManifestFileField, value) != true))
                {
                    this.ManifestFileField = value;
                    this.RaisePropertyChanged("ManifestFile");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] RequiredOrganisms
        {
            get
            {
                return this.RequiredOrganismsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RequiredOrganismsField, value) != true))
                {
                    this.RequiredOrganismsField = value;
                    this.RaisePropertyChanged("RequiredOrganisms");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScenarioDescription
        {
            get
            {
                return this.ScenarioDescriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ScenarioDescriptionField, value) != true))
                {
                    this.ScenarioDescriptionField = value;
                    this.RaisePropertyChanged("ScenarioDescription");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScenarioName
        {
            get
            {
                return this.ScenarioNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ScenarioNameField, value) != true))
                {
                    this.ScenarioNameField = value;
                    this.RaisePropertyChanged("ScenarioName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Simulation
        {
            get
            {
                return this.SimulationField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SimulationField, value) != true))
                {
                    this.SimulationField = value;
                    this.RaisePropertyChanged("Simulation");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _hostingEnvironmentversionInformation
        {
            get
            {
                return this._hostingEnvironmentversionInformationField;
            }
            set
            {
                if ((object.ReferenceEquals(this._hostingEnvironmentversionInformationField, value) != true))
                {
                    this._hostingEnvironmentversionInformationField = value;
                    this.RaisePropertyChanged("_hostingEnvironmentversionInformation");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name = "Scenario.ScenarioEntityRequirements", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Mesopotamia")]
        [System.SerializableAttribute()]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Scenario))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioLocalXML))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScenarioGrid))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(iRobot))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Amoeba))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Chromosome))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Gene))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneCellular))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproduction))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(DNA))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleNeuralSystem))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Requirement))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequirementCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(ChromosomeCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Organism))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(StepNeuron))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Neuron))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(NeuronCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(LearningRule))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleSynapse))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Synapse))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Location))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(DALList))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrganismCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(CellCollection))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(Cell))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(MSRBHost))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(UseItOrLoseIt))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComparisonType))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionType))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTime))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO[]))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(SynapseIO))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(IOSynapseValue))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(HBOffsetTimeCell))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
        public partial class ScenarioEntityRequirements : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
        {

            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private object[] LocationsField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private object OrganismTypeField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private bool UseFallBackOnlyField;

            public System.Runtime.Serialization.ExtensionDataObject ExtensionData
            {
                get
                {
                    return this.extensionDataField;
                }
                set
                {
                    this.extensionDataField = value;
                }
            }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public object[] Locations
            {
                get
                {
                    return this.LocationsField;
                }
                set
                {
                    if ((object.ReferenceEquals(this.LocationsField, value) != true))
                    {
                        this.LocationsField = value;
                        this.RaisePropertyChanged("Locations");
                    }
                }
            }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public object OrganismType
            {
                get
                {
                    return this.OrganismTypeField;
                }
                set
                {
                    if ((object.ReferenceEquals(this.OrganismTypeField, value) != true))
                    {
                        this.OrganismTypeField = value;
                        this.RaisePropertyChanged("OrganismType");
                    }
                }
            }

            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool UseFallBackOnly
            {
                get
                {
                    return this.UseFallBackOnlyField;
                }
                set
                {
                    if ((this.UseFallBackOnlyField.Equals(value) != true))
                    {
                        this.UseFallBackOnlyField = value;
                        this.RaisePropertyChanged("UseFallBackOnly");
                    }
                }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected void RaisePropertyChanged(string propertyName)
            {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if ((propertyChanged != null))
                {
                    propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
