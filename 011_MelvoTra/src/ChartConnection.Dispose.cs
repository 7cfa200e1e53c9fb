namespace MelvoTra
{
    public partial class ChartConnection
    {
        /// <summary>
        /// Releases the chart API. The native pointers are never set in this build (no chart server
        /// is reached), so there is nothing to free.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            FObberaChartApi = null;
            FObberaChartSpi = null;
        }
    }
}
