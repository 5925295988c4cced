// Stand-in for the Cinemachine package (not the package itself): only the members that src/ and host/ call.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow { get; set; }
        public Transform LookAt { get; set; }
    }
}
