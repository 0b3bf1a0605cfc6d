namespace GALVENO.Interfaces.GridWS {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UseItOrLoseIt", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    [System.SerializableAttribute()]
    public class UseItOrLoseIt : LearningRule {
        
    }

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleSynapse", Namespace="http://schemas.datacontract.org/2004/07/CI.Organism", IsReference=true)]
    [System.SerializableAttribute()]
    public class SimpleSynapse : Synapse {
        
    }

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DALList", Namespace="http://schemas.datacontract.org/2004/07/CI.DAL", ItemName="Organism")]
    [System.SerializableAttribute()]
    public class DALList : System.Collections.Generic.List<Organism> {
        
    }
}
