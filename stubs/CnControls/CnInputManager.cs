// Stand-in for CnControls' input manager and virtual axes (an input package), not the package
// itself: keeps the axes the joysticks register, by name, for whoever reads them.
using System.Collections.Generic;
using System.Linq;

namespace CnControls
{
    public class VirtualAxis
    {
        public string Name { get; }
        public float Value { get; set; }
        public VirtualAxis(string name) { Name = name; }
    }

    public static class CnInputManager
    {
        static readonly Dictionary<string, List<VirtualAxis>> axes = new Dictionary<string, List<VirtualAxis>>();

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (!axes.TryGetValue(axis.Name, out var named))
                axes[axis.Name] = named = new List<VirtualAxis>();
            named.Add(axis);
        }

        public static void UnregisterVirtualAxis(VirtualAxis axis)
        {
            if (axes.TryGetValue(axis.Name, out var named))
                named.Remove(axis);
        }

        /// <summary>The value of the first registered axis of that name that is pushed, else 0.</summary>
        public static float GetAxis(string name) =>
            axes.TryGetValue(name, out var named) ? named.Select(a => a.Value).FirstOrDefault(v => v != 0) : 0f;
    }
}
