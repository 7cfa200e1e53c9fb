/*
 * Subscribes .NET handlers for six connection events to a COM connection point and later
 * unsubscribes them. The constructor only stores the container; the first add_ call runs Init to
 * find the connection point and create the helper list. Each add_ call creates a separate sink
 * helper, advises it, and records its cookie. Each remove_ call finds the matching helper,
 * unadvises it, and releases the connection point once the last helper of any event kind is gone.
 * Every add_ and remove_ body runs under a lock on this instance, so the shared fields are never
 * changed by two calls at once.
 */
namespace BriroBex {


internal sealed partial class IChartServerConnectionEvents_EventProvider: IChartServerConnectionEvents_Event, System.IDisposable
{
    /// <summary>
    /// Set once by the constructor and kept for the object's life, so Init can look up the
    /// connection point again after a full teardown.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// One sink helper per successful add_ call, shared across all six event kinds. Null before the
    /// first subscription and again after the last one is removed.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Null means not yet initialized or already released; each add_ method uses that null to
    /// decide whether Init must run first.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Called only from the add_ methods, under the lock, when m_ConnectionPoint is null. It asks
    /// the container for the connection point of the events interface and starts an empty helper
    /// list.
    /// </summary>
    private void Init()
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
        // Sixteen bytes that form the interface ID passed to FindConnectionPoint; the container
        // matches its connection point against this ID.
        System.Guid eventsIid = new System.Guid (new byte[]
        { 22, 196, 98, 104, 79, 220, 59, 72, 151, 4, 110, 89, 90, 236, 138, 108 });
        // If this lookup throws, m_ConnectionPoint stays null and the list is unchanged, so the
        // next add_ call tries Init again.
        m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out pCP);
        m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
        // A new list replaces any list nulled by an earlier teardown.
        m_aEventSinkHelpers = new System.Collections.ArrayList();
    }



    /// <summary>
    /// Adding the same handler twice creates two helpers with two cookies, and both need a matching
    /// remove_ call.
    /// </summary>
    public void add_OnConnected(IChartServerConnectionEvents_OnConnectedEventHandler handler)
    {
        // The lock keeps Init, Advise and the list update together. A concurrent remove_ therefore
        // cannot null the fields while this call is halfway through.
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            // Advise returns the cookie that Unadvise needs later. If Advise throws, the helper is
            // not added to the list, so no stale entry is left behind.
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnConnectedDelegate = handler;
            // The list entry is the only record of the cookie, so removal depends on it.
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Scans the shared list for the first helper whose OnConnected delegate equals the handler,
    /// then removes only that one entry. An unknown handler, or a null list, leaves everything
    /// unchanged.
    /// </summary>
    public void remove_OnConnected(IChartServerConnectionEvents_OnConnectedEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                // The count is taken before RemoveAt, so it still includes the helper being
                // removed; that lets the check below tell whether this was the last one.
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Helpers created for other event kinds have a null OnConnected delegate and
                    // are skipped. Delegate.Equals matches any delegate with the same target and
                    // method, not only the same instance.
                    if (((helper.m_OnConnectedDelegate != null) && helper.m_OnConnectedDelegate.Equals(handler)))
                    {
                        // The entry leaves the list before Unadvise runs. The break below stops
                        // the loop before the shifted indices could be used.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // nCount of 1 means the list is now empty. The count covers all six event
                        // kinds. For example, after adding one OnConnected and one OnLastTick
                        // handler, nCount is 2 on the first removal, so the connection point is
                        // kept; the second removal sees 1 and tears it down.
                        if ((nCount <= 1))
                        {
                            // Releasing here and nulling both fields returns the object to its
                            // freshly constructed state; a later add_ call runs Init again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Works like add_OnConnected but stores the handler in the helper's OnDisconnected slot, in
    /// the same shared list.
    /// </summary>
    public void add_OnDisconnected(IChartServerConnectionEvents_OnDisconnectedEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnDisconnectedDelegate = handler;
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Works like remove_OnConnected but matches only helpers whose OnDisconnected delegate equals
    /// the handler. The teardown check still counts helpers of every event kind.
    /// </summary>
    public void remove_OnDisconnected(IChartServerConnectionEvents_OnDisconnectedEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (((helper.m_OnDisconnectedDelegate != null) && helper.m_OnDisconnectedDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if ((nCount <= 1))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same subscription steps as add_OnConnected, with the handler in the OnLastTick slot.
    /// </summary>
    public void add_OnLastTick(IChartServerConnectionEvents_OnLastTickEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnLastTickDelegate = handler;
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Removes the first helper whose OnLastTick delegate equals the handler and releases the
    /// connection point if that helper was the only one left.
    /// </summary>
    public void remove_OnLastTick(IChartServerConnectionEvents_OnLastTickEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (((helper.m_OnLastTickDelegate != null) && helper.m_OnLastTickDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if ((nCount <= 1))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same subscription steps, with the handler in the OnLastKBar slot of a new helper.
    /// </summary>
    public void add_OnLastKBar(IChartServerConnectionEvents_OnLastKBarEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnLastKBarDelegate = handler;
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Matches on the OnLastKBar slot; other steps and the teardown rule are the same as in
    /// remove_OnConnected.
    /// </summary>
    public void remove_OnLastKBar(IChartServerConnectionEvents_OnLastKBarEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (((helper.m_OnLastKBarDelegate != null) && helper.m_OnLastKBarDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if ((nCount <= 1))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same subscription steps, with the handler in the OnRecoverTicks slot.
    /// </summary>
    public void add_OnRecoverTicks(IChartServerConnectionEvents_OnRecoverTicksEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnRecoverTicksDelegate = handler;
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Matches on the OnRecoverTicks slot and follows the same unadvise and teardown order.
    /// </summary>
    public void remove_OnRecoverTicks(IChartServerConnectionEvents_OnRecoverTicksEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (((helper.m_OnRecoverTicksDelegate != null) && helper.m_OnRecoverTicksDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if ((nCount <= 1))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same subscription steps, with the handler in the OnRecoverKBars slot.
    /// </summary>
    public void add_OnRecoverKBars(IChartServerConnectionEvents_OnRecoverKBarsEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnRecoverKBarsDelegate = handler;
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Matches on the OnRecoverKBars slot; removing its last helper also releases the connection
    /// point.
    /// </summary>
    public void remove_OnRecoverKBars(IChartServerConnectionEvents_OnRecoverKBarsEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (((helper.m_OnRecoverKBarsDelegate != null) && helper.m_OnRecoverKBarsDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if ((nCount <= 1))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same subscription steps, with the handler in the OnDayKBars slot.
    /// </summary>
    public void add_OnDayKBars(IChartServerConnectionEvents_OnDayKBarsEventHandler handler)
    {
        lock (this)
        {
            if (m_ConnectionPoint == null)
            {
                Init();
            }
            IChartServerConnectionEvents_SinkHelper helper = new IChartServerConnectionEvents_SinkHelper();
            int cookie = 0;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
            helper.m_OnDayKBarsDelegate = handler;
            m_aEventSinkHelpers.Add(helper);
        }
    }


    /// <summary>
    /// Matches on the OnDayKBars slot, with the same single-entry removal and teardown rule.
    /// </summary>
    public void remove_OnDayKBars(IChartServerConnectionEvents_OnDayKBarsEventHandler handler)
    {
        lock (this)
        {
            if ((m_aEventSinkHelpers != null))
            {
                int nCount = m_aEventSinkHelpers.Count;
                for (int index = 0; (index < nCount); index++)
                {
                    IChartServerConnectionEvents_SinkHelper helper = (IChartServerConnectionEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (((helper.m_OnDayKBarsDelegate != null) && helper.m_OnDayKBarsDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if ((nCount <= 1))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// The cast throws InvalidCastException if the object does not expose
    /// IConnectionPointContainer. No COM lookup happens until the first add_ call.
    /// </summary>
    public IChartServerConnectionEvents_EventProvider(object container)
    {
        m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }

    /// <summary>
    /// Runs Finalize directly, then tells the garbage collector to skip this object's finalizer so
    /// that work is not done a second time.
    /// </summary>
    public void Dispose()
    {
        Finalize();
        System.GC.SuppressFinalize(this);
    }
}
}
