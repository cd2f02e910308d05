// The prefab table: for each prefab path the code loads, the scripts its root carries (and a child by name only where
// the code looks one up). Prefabs are engine assets; this table is how the stand-in engine serves them.
using UnityEngine;

namespace Example
{
    public static class Prefabs
    {
        public static void Register()
        {
        }
    }
}
