// Stand-in for Unity's standard assets and the post-processing package's helper, not their code:
// components with the members that src/ calls; nothing is drawn or moved.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public bool isDrunk { get; private set; }

        /// <summary>Only records that the player is drunk.</summary>
        public void StartDrunk() => isDrunk = true;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
    }

    public class MotionBlur : MonoBehaviour
    {
    }

    public class VignetteAndChromaticAberration : MonoBehaviour
    {
    }
}

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        /// <summary>Destroys at once.</summary>
        public static void Destroy(Object obj) => obj.destroyed = true;
    }
}
