using System;

namespace GALVENO.Mesopotamia.GridWS
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "UseItOrLoseIt", Namespace = "http://schemas.datacontract.org/2004/07/GALVENO.Organism", IsReference = true)]
    public class UseItOrLoseIt : LearningRule
    {        
    }
}
