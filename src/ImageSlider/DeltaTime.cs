/*
 * Reports the seconds elapsed since a given start time, reading the system clock each time Value
 * is accessed.
 */
using System;
namespace ImageSlider
{

    public class DeltaTime
    {
        public DeltaTime(DateTime start_time)
        {
            start_Time = start_time;
        }

        public float Value
        {
            get
            {
                return (float)(DateTime.Now - start_Time).TotalSeconds;
            }
        }

        private DateTime start_Time;
    }
}
