using System.Collections.Generic;

namespace MelvoTra {
    /// <summary>
    /// List of MinuteKInfo records handed to the chart events.
    /// </summary>
    public class MinuteKInfoList : List<MinuteKInfo> {
    }
}
