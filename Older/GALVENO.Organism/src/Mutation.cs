/*
 * Shared random helpers for mutation, all drawing from one static Random. MutateState fires with
 * probability mutationRate, and each Mutate overload returns its input unchanged unless that
 * fires.
 */
using System;
using System.Collections;

namespace GALVENO.Organism
{
    public static class Mutation
    {
    #region fields
        private static Random _random=new Random();
        
        #endregion

        #region publicMethods

        /// <summary>
        /// NextDouble is always below 1, so a rate of 1 or more always fires and a rate of 0 or
        /// less never does.
        /// </summary>
        public static bool MutateState(double mutationRate)
        {
            return (mutationRate > _random.NextDouble());
        }
        public static uint Mutate(uint mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate))
            {
                // A replaced integer is uniform over the whole range of its type, so signed
                // results can be negative.
                Byte[] b = new Byte[4];
                _random.NextBytes(b);
                mutateValue = System.BitConverter.ToUInt32(b, 0);
            }
            return (mutateValue);
        }
        public static int Mutate(int mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate))
            {
                Byte[] b = new Byte[4];
                _random.NextBytes(b);
                mutateValue = System.BitConverter.ToInt32(b, 0);
            }
            return (mutateValue);
        }
        public static long Mutate(long mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate))
            {
                Byte[] b = new Byte[8];
                _random.NextBytes(b);
                mutateValue = System.BitConverter.ToInt64(b, 0);
            }
            return (mutateValue);
        }
        /// <summary>
        /// This overload instead replaces the value with one in [0, 1).
        /// </summary>
        public static double Mutate(double mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate))
                mutateValue = _random.NextDouble();
            return (mutateValue);
        }
        
        public static int CollectionSelect(ICollection collection)
        {
            // Returns an index from 0 to Count minus 1, or 0 for an empty collection.
            return(_random.Next(collection.Count));
        }
        public static int RangeSelect(int minValue, int maxValue)
        {
            return (_random.Next(minValue, maxValue));
        }
        
        #endregion
    }
}
