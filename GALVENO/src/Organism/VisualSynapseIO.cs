/*
 * SynapseIO variant that also records a parent Guid and parent type, X and Y offsets and a format
 * type. All of these are fixed at construction and serialized as data members.
 */
using System;
using System.Runtime.Serialization;

namespace GALVENO.Organism
{
    /// <summary>
    /// Inherits Guid-based equality from SynapseIO, where the exact-type check means two distinct
    /// instances of this class never compare equal.
    /// </summary>
    [DataContract]
    public class VisualSynapseIO : SynapseIO
    {
        /// <param name="bindingName">Name for the synapse</param>
        /// <param name="shortName">Short name for the synapse</param>
        public VisualSynapseIO(string bindingName, string shortName, string description, Guid guid,
                               Guid parentGuid, ChildSynapseIOParentType parentType, UInt64 xOffset, UInt64 yOffset, SVSFormatType formatType)
    : base(bindingName, shortName, description, guid)
        {
            ParentGuid = parentGuid;
            ParentType = parentType;
            XOffset = xOffset;
            YOffset = yOffset;
            FormatType = formatType;
        }

        [DataMember]
        public Guid ParentGuid { get; private set; }

        [DataMember]
        public ChildSynapseIOParentType ParentType { get; private set; }

        /// <summary>
        /// Offsets are unsigned 64-bit values, so they cannot be negative.
        /// </summary>
        [DataMember]
        public UInt64 XOffset { get; private set; }

        [DataMember]
        public UInt64 YOffset { get; private set; }

        [DataMember]
        public SVSFormatType FormatType { get; private set; }
    }
}
