/*
 * Two message-only exception types separate organism failures from DNA failures, so callers can
 * catch each separately.
 */
using System;

namespace GALVENO.Organism
{
    public class OrganismException : Exception        
    {
        public OrganismException(string message)
            : base(message)
        { }
    }

    public class DNAException : Exception
    {
        public DNAException(string message)
            : base(message)
        { }
    }
}
