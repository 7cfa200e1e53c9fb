namespace MelvoTra {
    /// <summary>
    /// Native callback tables (SPI) of the C++/CLI library. Mono loads no mixed-mode image, so no
    /// native table exists in this build: QuoteConnectionImpl raises the events itself and the
    /// pointers to these tables stay null.
    /// </summary>
    internal static class Native {
        internal struct TMelvoTraSpi {
        }
        internal struct TObberaChartSpi {
        }
    }
}
