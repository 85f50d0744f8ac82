// Stand-in for CN Controls, the on-screen joystick and steering input: the host holds axis values.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>What the player holds on the named axis, -1 to 1.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
    }
}
