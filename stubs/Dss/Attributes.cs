/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): the attributes that
 * mark a DSS service (contract, main port, state, partners, activation settings), the data contract
 * markers, and the delegate of a state transform. The runtime in DssEnvironment reads them.
 */
using System;

namespace Microsoft.Dss.Core.Attributes
{
    /// <summary>
    /// The contract identifier (a URI) of a service class; CreateService finds services by it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ContractAttribute : Attribute
    {
        public ContractAttribute(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; private set; }
    }

    /// <summary>
    /// On a field: the service's main operations port, handed to partners. On a class: a port type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServicePortAttribute : Attribute
    {
        public ServicePortAttribute()
        {
            AllowMultipleInstances = true;
        }

        public ServicePortAttribute(string path)
            : this()
        {
            Path = path;
        }

        public string Path { get; private set; }

        /// <summary>
        /// When false, a running instance is reused instead of creating a second one.
        /// </summary>
        public bool AllowMultipleInstances { get; set; }
    }

    /// <summary>
    /// Marks the field that holds the service state (answered to a Get).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ServiceStateAttribute : Attribute
    {
    }

    /// <summary>
    /// How the runtime finds a partner service.
    /// </summary>
    public enum PartnerCreationPolicy
    {
        CreateAlways,
        UseExistingOrCreate
    }

    /// <summary>
    /// A port field that the runtime fills, before Start, with the main port of a partner service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class PartnerAttribute : Attribute
    {
        public PartnerAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Contract { get; set; }

        public PartnerCreationPolicy CreationPolicy { get; set; }

        public bool Optional { get; set; }
    }

    /// <summary>
    /// Dispatcher settings of a service; recorded only (all services share the ThreadPool).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivationSettingsAttribute : Attribute
    {
        public bool ShareDispatcher { get; set; }

        public int ExecutionUnitsPerDispatcher { get; set; }
    }

    /// <summary>
    /// Marks a type as part of a service's data contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = false)]
    public sealed class DataContractAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a field or property as a member of a data contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DataMemberAttribute : Attribute
    {
    }

    /// <summary>
    /// Converts a state object between a service's own type and its proxy type.
    /// </summary>
    public delegate object Transform(object transformFrom);
}
