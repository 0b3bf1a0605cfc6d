/*
 * Pairs two organisms without regard to order: two CollisionPair values are equal when they hold
 * the same two organism instances, whether as (A, B) or (B, A).
 */
#region

using System;
using GALVENO.Organism;

#endregion

namespace GALVENO.Mesopotamia
{
    public class CollisionPair
    {
        private IOrganism _organism2;
        private IOrganism _organism1;

        public IOrganism Organism1
        {
            get { return _organism1; }
            set { _organism1 = value; }
        }

        public IOrganism Organism2
        {
            get { return _organism2; }
            set { _organism2 = value; }
        }

        public CollisionPair(IOrganism organism1, IOrganism organism2)
        {
            _organism1 = organism1;
            _organism2 = organism2;
        }

        /// <summary>
        /// Organisms are compared with ==, which on interface-typed references is reference
        /// identity; the argument is cast to CollisionPair before either check.
        /// </summary>
        public override Boolean Equals(Object value)
        {
            if (_organism1 == ((CollisionPair) value)._organism1 &&
                _organism2 == ((CollisionPair) value)._organism2
                )
            {
                return true;
            }

            if (_organism1 == ((CollisionPair)value)._organism2 &&
                _organism2 == ((CollisionPair)value)._organism1
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the default object hash, which follows this pair instance rather than the
        /// organisms it holds.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
