using System;
using GALVENO.Mesopotamia;


namespace GALVENO.Mesopotamia.GridWS
{
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "iRobot", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism", IsReference = true)]
    [System.SerializableAttribute()]
    public class iRobot : Cell
    {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SynapseIO[] _ioManifestField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SynapseIO[] _ioManifest
        {
            get
            {
                return this._ioManifestField;
            }
            set
            {
                if ((object.ReferenceEquals(this._ioManifestField, value) != true))
                {
                    this._ioManifestField = value;
                    this.RaisePropertyChanged("_ioManifest");
                }
            }
        }
    }
}
