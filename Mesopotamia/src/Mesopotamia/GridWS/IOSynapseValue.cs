using System;

namespace GALVENO.Mesopotamia.GridWS
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "IOSynapseValue", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism")]
    [System.SerializableAttribute()]
    public class IOSynapseValue : Requirement
    {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BindingNameField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ThresholdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BindingName
        {
            get
            {
                return this.BindingNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BindingNameField, value) != true))
                {
                    this.BindingNameField = value;
                    this.RaisePropertyChanged("BindingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Threshold
        {
            get
            {
                return this.ThresholdField;
            }
            set
            {
                if ((this.ThresholdField.Equals(value) != true))
                {
                    this.ThresholdField = value;
                    this.RaisePropertyChanged("Threshold");
                }
            }
        }
    }
}
