// Stand-in for Unity Standard Assets' FirstPersonController: keeps its head-bob switch; the host moves the player.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public bool m_UseHeadBob = true;
    }
}
