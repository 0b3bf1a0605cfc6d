/*
 * Serializes organism lists by data contract, resolving concrete organism subclasses through the
 * scenario's known-type list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using GALVENO.Organism;
using GALVENO.Mesopotamia;

namespace GALVENO.DAL
{
    [CollectionDataContract]
    [KnownType("GetKnownTypes")]
    public class DALList : List<Organism.Organism>
    {
        public static Type[] GetKnownTypes()
        {
            return Scenario.GetKnownTypes();
        }
    }
}
