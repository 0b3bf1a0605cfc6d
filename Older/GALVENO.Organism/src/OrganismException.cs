/*
 * Exception subclass with no members of its own; its constructor hands the message straight to
 * Exception.
 */
namespace GALVENO.Organism
{
    using System;

    public class OrganismException : Exception
    {
        public OrganismException(string message)
            : base(message)
        {
        }
    }
}
