namespace BRIVATIX
{
    /// <summary>
    /// The registration packets sent for the foreign quotes around the morning close and before
    /// the afternoon session (PushServer.RegSym's message type): first the L1 packet, then the
    /// best-quote packet.
    /// </summary>
    public enum PackType
    {
        PackType_UnReg = ClntLib.CmdType_MarketUnregSymL1,
        PackType_Este = ClntLib.CmdType_MarketUnregSymBest,
        PackType_Reg = ClntLib.CmdType_MarketRegSymL1,
        PackType_Sesn = ClntLib.CmdType_MarketRegSymBest
    }
}
