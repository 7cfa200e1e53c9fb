namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// .NET event view of the IASyncConnectionEvents source interface, as the type library import declares
    /// it; IASyncConnectionEvents_EventProvider implements it over the COM connection point.
    /// </summary>
    [ComVisible(false), TypeLibType((short) 16), ComEventInterface(typeof(IASyncConnectionEvents), typeof(IASyncConnectionEvents_EventProvider))]
    public interface IASyncConnectionEvents_Event
    {
        event IASyncConnectionEvents_OnDisconnectEventHandler OnDisconnect;
        event IASyncConnectionEvents_OnOrderAckEventHandler OnOrderAck;
        event IASyncConnectionEvents_OnOrderConfirmEventHandler OnOrderConfirm;
    }
}
