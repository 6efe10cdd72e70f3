// Stand-in for the Final IK asset's GrounderQuadruped: the component that fits a four-legged animal to the terrain; here it holds no solver.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class GrounderQuadruped : MonoBehaviour { }
}
