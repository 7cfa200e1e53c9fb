namespace MelvoTra {
    /// <summary>
    /// Second field-bit word of a level-1 quote (YesClntSymL1.Mask2). INTERNAL marks a quote of the
    /// internal feed; it uses a bit that none of the Bit2 constants of YesClntSymL1 claims.
    /// </summary>
    public enum EnumPriceMask2 {
        INTERNAL = 0x100
    };
}
