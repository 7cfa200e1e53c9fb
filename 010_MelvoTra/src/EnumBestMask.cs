namespace MelvoTra {
    /// <summary>
    /// Field bits of a depth quote and of its levels, with the values of YesClntSymBestV2.Mask
    /// (BitClear, BitBidCnt, BitAskCnt) and YesClntBest.Mask (BitPrc, BitSz) in ServiceIF.cs.
    /// </summary>
    public enum EnumBestMask {
        SNAPSHOT = 1,
        BID = 256,
        ASK = 512,
        PRC = 65536,
        SZ = 131072
    };
}
