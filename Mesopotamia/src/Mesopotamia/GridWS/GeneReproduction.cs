using System;

namespace GALVENO.Mesopotamia.GridWS
{
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GeneReproductionAsexual))]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GeneReproduction", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism")]
    public class GeneReproduction : Gene
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MutationRateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MutationRate
        {
            get
            {
                return this.MutationRateField;
            }
            set
            {
                if ((this.MutationRateField.Equals(value) != true))
                {
                    this.MutationRateField = value;
                    this.RaisePropertyChanged("MutationRate");
                }
            }
        }
    }
}
