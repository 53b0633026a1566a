// Stand-in for Path-o-logical Games' PoolManager: the static table of spawn pools by name.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        // Each SpawnPool enters itself here under its poolName when it wakes and leaves when destroyed.
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }
}
