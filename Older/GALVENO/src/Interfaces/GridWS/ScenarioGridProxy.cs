namespace GALVENO.Interfaces.GridWS
{
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="ScenarioLocalXML", Namespace="http://schemas.datacontract.org/2004/07/GALVENO.Mesopotamia")]
public class ScenarioLocalXML : Scenario {
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="ScenarioGrid", Namespace="http://schemas.datacontract.org/2004/07/GALVENO.Mesopotamia")]
public class ScenarioGrid : Scenario {
}
}
