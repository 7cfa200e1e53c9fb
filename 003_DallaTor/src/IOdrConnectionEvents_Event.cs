namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// .NET event view of the IOdrConnectionEvents source interface, as the type library import declares
    /// it; IOdrConnectionEvents_EventProvider implements it over the COM connection point.
    /// </summary>
    [ComVisible(false), TypeLibType((short) 16), ComEventInterface(typeof(IOdrConnectionEvents), typeof(IOdrConnectionEvents_EventProvider))]
    public interface IOdrConnectionEvents_Event
    {
        event IOdrConnectionEvents_OnDisconnectEventHandler OnDisconnect;
        event IOdrConnectionEvents_OnSocketErrorEventHandler OnSocketError;
    }
}
