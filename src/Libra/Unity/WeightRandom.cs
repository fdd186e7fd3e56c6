/*
 * Picks an index with probability proportional to its weight; the Random factory stores the
 * weights and precomputes their total.
 */
using System;
using UnityEngine;

namespace Libra.Unity
{
    public class WeightRandom
    {
        int[] weights;
        int total;

        private WeightRandom(params int[] weights)
        {
            this.weights = weights;

            total = 0;
            foreach (int number in weights)
            {
                total += number;
            }
        }

        /// <summary>
        /// Walks running sums: for weights {2,3,5}, values 0 to 1 give 0, values 2 to 4 give 1,
        /// values 5 to 9 give 2, and 10 or more give -1. Empty weights also give -1.
        /// </summary>
        public int GetIndex(int value)
        {
            if (weights.Length < 1)
            {
                return -1;
            }

            int sum = 0;

            for (int i = 0; i < weights.Length; i++)
            {
                sum += weights[i];

                if (value < sum)
                {
                    return i;
                }
            }

            return -1;
        }

        public int GetIndex()
        {
            // With int bounds, Range excludes the maximum, so values run from 0 to total-1.
            int value = UnityEngine.Random.Range(0, total);
            return GetIndex(value);
        }

        public static WeightRandom Random(params int[] weights)
        {
            WeightRandom random = new WeightRandom(weights);
            return random;
        }
    }
}
