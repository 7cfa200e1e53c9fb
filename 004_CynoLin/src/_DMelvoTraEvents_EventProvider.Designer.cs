using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Threading;
namespace CynoLin
{
    internal sealed class _DMelvoTraEvents_EventProvider :
        _DMelvoTraEvents_Event,
        IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private void Init()
        {
            IConnectionPoint pPoint = null;
            Guid _DMelvoTraEvents = new Guid(new byte[]
			{
				184,
				102,
				145,
				228,
				31,
				156,
				46,
				68,
				165,
				56,
				205,
				152,
				232,
				12,
				252,
				177
			});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _DMelvoTraEvents, out pPoint);
            this.m_ConnectionPoint = (IConnectionPoint)pPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }
        public event _DMelvoTraEvents_OnMktStatusChangeEventHandler OnMktStatusChange
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnMktStatusChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnMktStatusChangeDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnMktStatusChangeDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnRegErrorEventHandler OnRegError
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnRegErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnRegErrorDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnRegErrorDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetMktDataEventHandler OnGetMktData
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetMktDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetMktDataDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetMktDataDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetMktQuoteEventHandler OnGetMktQuote
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetMktQuoteDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetMktQuoteDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetMktQuoteDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetMktAllEventHandler OnGetMktAll
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetMktAllDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetMktAllDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetMktAllDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetDelayCloseEventHandler OnGetDelayClose
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetDelayCloseDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetDelayCloseDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetDelayCloseDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetBreakResumeEventHandler OnGetBreakResume
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetBreakResumeDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetBreakResumeDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetBreakResumeDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetTradeStatusEventHandler OnGetTradeStatus
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetTradeStatusDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetTradeStatusDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetTradeStatusDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnTickRegErrorEventHandler OnTickRegError
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnTickRegErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnTickRegErrorDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnTickRegErrorDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetTickDataEventHandler OnGetTickData
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetTickDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetTickDataDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetTickDataDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnTickRangeDataErrorEventHandler OnTickRangeDataError
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnTickRangeDataErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnTickRangeDataErrorDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnTickRangeDataErrorDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetTickRangeDataEventHandler OnGetTickRangeData
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetTickRangeDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetTickRangeDataDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetTickRangeDataDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetTimePackEventHandler OnGetTimePack
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetTimePackDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetTimePackDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetTimePackDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetDelayOpenEventHandler OnGetDelayOpen
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetDelayOpenDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetDelayOpenDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetDelayOpenDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetFutStatusEventHandler OnGetFutStatus
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetFutStatusDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetFutStatusDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetFutStatusDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public event _DMelvoTraEvents_OnGetLimitChangeEventHandler OnGetLimitChange
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = new _DMelvoTraEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(_DMelvoTraEvents_SinkHelper, out dwCookie);
                    _DMelvoTraEvents_SinkHelper.m_dwCookie = dwCookie;
                    _DMelvoTraEvents_SinkHelper.m_OnGetLimitChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(_DMelvoTraEvents_SinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                            if (_DMelvoTraEvents_SinkHelper.m_OnGetLimitChangeDelegate != null && _DMelvoTraEvents_SinkHelper.m_OnGetLimitChangeDelegate.Equals (value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
        public _DMelvoTraEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        public void Dispose()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DMelvoTraEvents_SinkHelper _DMelvoTraEvents_SinkHelper = (_DMelvoTraEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        this.m_ConnectionPoint.Unadvise(_DMelvoTraEvents_SinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
            GC.SuppressFinalize(this);
        }
    }
}
