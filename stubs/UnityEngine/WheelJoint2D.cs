// Plain engine stand-in (not Unity's code): a wheel joint keeps its motor settings; nothing turns it.
namespace UnityEngine
{
    public sealed class WheelJoint2D : Behaviour
    {
        /// <summary>
        /// A copy, as in Unity: change it and set it back.
        /// </summary>
        public JointMotor2D motor { get; set; }
    }
}
