// Smallest working replacement of Pellevo.CS.DuplicationChecker (a debug aid; the PvP engine calls
// Set behind Game.DebugPvp.SimurationCheck): it remembers each state it is given and reports, as a
// trace warning, a state given again.
using System.Collections.Generic;
using System.Diagnostics;

namespace Pellevo.CS
{
    public static class DuplicationChecker
    {
        private static readonly HashSet<string> seen = new HashSet<string>();

        public static void Set(string state)
        {
            if (!seen.Add(state))
            {
                Trace.TraceWarning("DuplicationChecker: state repeated: " + state);
            }
        }
    }
}
