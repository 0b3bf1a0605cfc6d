/*
 * Declares two enums in WCF data-contract form, so action and comparison values can cross the grid
 * service boundary under a fixed contract name and namespace.
 */
namespace GALVENO.Interfaces.GridWS {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The contract Name and Namespace must match the peer's, or ActionType values will not
    /// deserialize against it.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ActionType", Namespace="http://schemas.datacontract.org/2004/07/CI.Interfaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ActionType : int {
        
        /// <summary>
        /// Zero is Unknown, so a default-initialized ActionType reads as Unknown rather than as a
        /// real action.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        AddCell = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        DelCell = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveCell = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplicable = 4,
    }
    
    /// <summary>
    /// Only members marked EnumMember serialize; sending a value outside these four fails under
    /// this contract.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ComparisonType", Namespace="http://schemas.datacontract.org/2004/07/CI.Interfaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ComparisonType : int {
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GreaterThan = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        LessThan = 3,
    }
}
