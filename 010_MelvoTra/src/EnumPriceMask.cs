namespace MelvoTra {
    /// <summary>
    /// Field bits of a level-1 quote. The values are those of the YesClntSymL1.Mask bits that the
    /// program reads the quote with (BitClear, BitTime, BitRefPrc ... BitLowPrc in ServiceIF.cs).
    /// </summary>
    public enum EnumPriceMask {
        SNAPSHOT = 1,
        TIME = 8,
        REF = 16,
        TOP = 32,
        BTM = 64,
        PRC = 256,
        SZ = 512,
        VOL = 1024,
        BID = 4096,
        BIDSZ = 8192,
        ASK = 16384,
        ASKSZ = 32768,
        OPEN = 65536,
        HIGH = 131072,
        LOW = 262144
    };
}
