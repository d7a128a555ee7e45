using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace Jammer
{
    /// <summary>
    /// Conditions of Recording Project
    /// </summary>
    public enum BeatRecorderState
    {
        /// <summary>
        /// Explicit values; keep them stable if the state is ever saved or compared as a number.
        /// </summary>
        Stopped=0,
        Recording=100,
    }
}
