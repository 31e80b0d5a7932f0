/*
 * Holds one shared static map from counter names to integer values.
 */
using System.Collections.Generic;
class NamedCounters{internal static Dictionary<string,int> CounterValues;}
