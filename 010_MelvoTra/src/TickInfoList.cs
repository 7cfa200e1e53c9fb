using System.Collections.Generic;

namespace MelvoTra {
    /// <summary>
    /// List of TickInfo records handed to the chart events.
    /// </summary>
    public class TickInfoList : List<TickInfo> {
    }
}
