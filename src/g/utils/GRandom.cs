/*
 * Seeded pseudo-random generator based on a 48-bit linear congruential generator, so a given seed
 * always produces the same sequence of ints, floats, doubles, booleans and bytes. Every draw goes
 * through next(bits), which advances the single seed and returns its top bits. The derived methods
 * combine those bits, or reject some of them, to get uniform ranges. Because every call shares one
 * state, the order of the draws decides each result.
 */
using System;

namespace g.utils
{
    public class GRandom
    {
        /// <summary>
        /// Each step computes seed = (seed * multiplier + addend) &amp; mask, which keeps the low
        /// 48 bits.
        /// </summary>
        private const long multiplier = 0x5DEECE66DL;
        private const long addend = 0xBL;
        private const long mask = (1L << 48) - 1;
        private const int INT_SIZE = 32;
        private const int BYTE_SIZE = 8;

        private long seed;
        private double nextNextGaussian;
        private bool haveNextNextGaussian = false;

        public GRandom(long seed)
        {
            this.seed = initialScramble(seed);
        }

        //--------------------------------------------

        private static long seedUnique = 8682522807148012L;

        private static long seedUniquifier()
        {
            long current = seedUnique;
            long next = current * 181783497276652981L;
            return next;
        }

        //--------------------------------------------

        private static long initialScramble(long seed)
        {
            // Depends only on the low 48 bits of the given seed, so seeds that agree in those bits
            // produce identical sequences.
            return (seed ^ multiplier) & mask;
        }

        public void setSeed(long seed)
        {
            this.seed = initialScramble(seed);
            haveNextNextGaussian = false;
        }

        protected int next(int bits)
        {
            long oldseed, nextseed;
            oldseed = seed;
            nextseed = (oldseed * multiplier + addend) & mask;
            seed = nextseed;
            // Returns the top bits of the 48-bit state; for example, bits = 32 shifts by 16, and
            // the cast to int gives a signed result.
            return (int)(nextseed >> (48 - bits));
        }

        /// <summary>
        /// Fills the array four bytes at a time from one nextInt each, lowest byte first; a partial
        /// group at the end still uses a whole int, so 6 bytes take two ints.
        /// </summary>
        public void nextBytes(byte[] bytes)
        {
            int i = 0, len = bytes.Length;
            while (i < len)
            {
                int rnd = nextInt();
                int n = Math.Min(len - i, 4);
                while (n-- > 0)
                {
                    bytes[i++] = (byte)rnd;
                    rnd >>= 8;
                }
            }
        }


        public int nextInt()
        {
            return next(INT_SIZE);
        }

        public int nextInt(int n)
        {
            // For a power-of-two n, scales 31 random bits by n and keeps the high bits; for
            // example, n = 8 gives next(31) * 8 >> 31, which lies in [0, 8).
            if ((n & -n) == n)
                return (int)((n * (long)next(31)) >> 31);

            int bits, val;
            do
            {
                bits = next(31);
                val = bits % n;
            } while (bits - val + (n - 1) < 0);
            return val;
        }

        public int nextInt(int start, int end)
        {
            // Gives a value in [start, end) when end is greater than start.
            return nextInt(end - start) + start;
        }


        public bool nextBoolean()
        {
            return next(1) != 0;
        }

        public float nextFloat()
        {
            // 24 random bits divided by 2^24 give a float in [0, 1).
            return next(INT_SIZE - 8) / (1.0f * (1 << (INT_SIZE - 8)));
        }

        public double nextDouble()
        {
            // 26 bits and 27 bits form a 53-bit integer, which divided by 2^53 gives a double in
            // [0, 1).
            return ((((long)next(26) << 27) + next(27)) / (double)(1L << 53));
        }
    }
}
