using UnityEngine;

namespace 귤
{
    public class MovingAverage
    {
        private float[] samples;
        private int nextIndex;
        /// <summary>
        /// Every slot starts at 0, so until size samples have been added the average is pulled
        /// toward zero. size must be positive.
        /// </summary>
        public MovingAverage(int size)
        {
            samples = new float[size];
        }

        public void Add(float sample)
        {
            samples[nextIndex] = sample;
            nextIndex = (nextIndex + 1) % samples.Length;
        }

        public float GetAverage()
        {
            float sum = 0;
            for (int i = 0; i < samples.Length; i++)
            {
                sum = sum + samples[i];
            }
            sum /= samples.Length;

            return sum;
        }
    }
}
