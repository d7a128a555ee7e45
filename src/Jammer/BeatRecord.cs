using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

namespace Jammer
{
    /// <summary>
    /// One timed chart entry. ToString lists Seconds and Instrument but leaves out Difficulty.
    /// </summary>
    public class BeatRecord
    {

        // This beat instruction comes in seconds from the start of the recording.
        public float Seconds { get; set; }

        // The instrument column describes what the beat means.
        public string Instrument { get; set; }


        // This is a number between 1 and 3, where 1 is very easy and 3 is very difficult
        public int Difficulty { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()}, Seconds {Seconds}, Instrument {Instrument}";
        }
    }
}
