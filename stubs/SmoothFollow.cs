// Stand-in for the standard assets' camera script: it holds the transform that the camera follows.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
    }
}
