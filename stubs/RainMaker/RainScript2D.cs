// Stand-in for Digital Ruby's RainMaker (DigitalRuby.RainMaker): the 2D rain behaviour, holding its intensity.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
    public class RainScript2D : MonoBehaviour
    {
        // Set by the game (0 is no rain); nothing is drawn.
        public float RainIntensity;
    }
}
