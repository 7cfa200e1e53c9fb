namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Raised by the symbol pickers (CommoditySelect, AccoutCommoditySelect) when the user has
    /// chosen another symbol.
    /// </summary>
    public delegate void ChangeSymbol(TMessagePacket packet);
}
