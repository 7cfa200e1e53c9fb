namespace YuantaFutData
{
    /// <summary>
    /// Quote connection ids given to the push server's RegSym* calls; the domestic futures
    /// connection is 10 (as lib.FillPacketBySymbol sets for a domestic symbol).
    /// </summary>
    public class InterfaceConstants
    {
        public enum eMktConn
        {
            Yuanta_HF = 10,
        }
    }
}
