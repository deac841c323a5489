// Plain engine stand-in (not Unity's code): the motor settings of a 2D joint, a value.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        /// <summary>
        /// Degrees per second.
        /// </summary>
        public float motorSpeed { get; set; }
    }
}
