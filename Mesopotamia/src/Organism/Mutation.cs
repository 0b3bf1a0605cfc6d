using System;
using GALVENO.Interfaces;
using System.Collections;

namespace GALVENO.Organism
{
    public static class Mutation
    {                
        private static readonly Random Random = new Random();
        private static readonly SimEnv SimEnv = SimEnv.Instance;

        public static bool MutateState(double mutationRate)
        {
            return mutationRate > Random.NextDouble();
        }

        /// <summary>
        /// Returns a a true / false based on a random number generator
        /// </summary>
        /// <returns></returns>
        public static bool Mutate5050()
        {
            return MutateState(.5);
        }

        #region unsigned

        /// <summary>
        /// Mutates an unsigned integer based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.
        /// </summary>
        /// <param name="mutateValue">The input we wish to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutate integer</returns>
        public static uint Mutate(uint mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate)) mutateValue = GetMutateUInt32();
            return mutateValue;
        }

        private static uint GetMutateUInt32()
        {
            byte[] bytes = new byte[4];
            Random.NextBytes(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Mutates an unsigned integer based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.
        /// 50% chance of making wholesale change to value, otherwise increments the value by 1
        /// </summary>
        /// <param name="mutateValue">The input we wish to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutate integer</returns>
        public static uint MutateCrawlOrLeap(uint mutateValue, double mutationRate)
        {                        
            if (MutateState(mutationRate))
            {
                if (Mutate5050()) mutateValue = GetMutateUInt32();
                else mutateValue++;
            }                        
            return mutateValue;
        }
        #endregion unsigned

        #region int

        /// <summary>
        /// Mutates an integer based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.
        /// </summary>
        /// <param name="mutateValue">The input we wish to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutated integer</returns>
        public static int Mutate(int mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate)) mutateValue = GetMutateInt32();
            return mutateValue;
        }

        private static int GetMutateInt32()
        {
            byte[] bytes = new byte[4];
            Random.NextBytes(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Mutates an integer based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.  
        /// 50% chance of making wholesale change to value, otherwise increments+1 or decrements-1
        /// </summary>
        /// <param name="mutateValue">The input we wish to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutated integer</returns>
        public static int MutateCrawlOrLeap(int mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate))
            {
                if (Mutate5050()) mutateValue = GetMutateInt32();
                else mutateValue += GetDirectionChange();                
            }            
            return mutateValue;
        }   

        private static int GetDirectionChange()
        {
            int direction = 1;//to decrease direction = -1
            if (Mutate5050()) direction *= -1;
            return direction;
        }
        #endregion int

        #region long

        /// <summary>
        /// Mutates an long based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.
        /// </summary>
        /// <param name="mutateValue">The input we wish to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutated long</returns>
        public static long Mutate(long mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate))
                mutateValue = GetMutateInt64();
            return mutateValue;
        }

        /// <summary>
        /// Mutates a long based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.
        /// 50% chance of making wholesale change to value, otherwise increments+1 or decrements-1
        /// </summary>
        /// <param name="mutateValue">The input we wish to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutated long</returns>
        public static long MutateCrawlOrLeap(long mutateValue, double mutationRate)
        {            
            if (MutateState(mutationRate))
            {
                if (Mutate5050()) mutateValue = GetMutateInt64();                
                else mutateValue += GetDirectionChange();                
            }            
            return mutateValue;
        }

        private static long GetMutateInt64()
        {
            byte[] bytes = new byte[8];
            Random.NextBytes(bytes);
            return BitConverter.ToInt64(bytes, 0);
        }

        #endregion long

        #region double

        /// <summary>
        /// Mutates a double based on the mutation rate i.e. 0.1 = an approx 10% chance of mutation.
        /// </summary>
        /// <param name="mutateValue">The double to mutate</param>
        /// <param name="mutationRate">The mutation probability</param>
        /// <returns>Mutant double</returns>
        public static double Mutate(double mutateValue, double mutationRate)
        {
            if (MutateState(mutationRate)) mutateValue = Random.NextDouble();
            return mutateValue;
        }

        public static double MutateCrawlOrLeap(double mutateValue, double mutationRate)
        {            
            if (MutateState(mutationRate))
            {
                if (Mutate5050()) mutateValue = Random.NextDouble();
                else mutateValue += GetDirectionChange();
            }            
            return mutateValue;
        }

        #endregion double

        public static int CollectionSelect(ICollection collection)
        {
            return Random.Next(collection.Count);
        }

        public static int RangeSelect(int minValue, int maxValue)
        {
            return Random.Next(minValue, maxValue);
        }
    }    
}
