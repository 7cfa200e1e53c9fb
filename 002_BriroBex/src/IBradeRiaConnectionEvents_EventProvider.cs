/*
 * Lets .NET code subscribe to a COM object's outgoing notifications through ordinary C# events, by
 * managing connection-point subscriptions. The constructor keeps the object as a connection-point
 * container. The first subscription to any event calls Init, which looks up one connection point
 * by a fixed interface identifier and starts an empty helper list. Each add creates a fresh sink
 * helper, registers it with Advise, stores the returned cookie and the delegate in it, and appends
 * it to the shared list. Each remove unregisters the first helper holding an equal delegate for
 * that event, and releases the connection point once no helper is left. Every subscription change
 * runs under a lock on the instance.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace BriroBex
{
  internal sealed partial class IBradeRiaConnectionEvents_EventProvider : IBradeRiaConnectionEvents_Event, IDisposable
  {
    /// <summary>
    /// The source object viewed as a connection-point container; it is set once by the constructor
    /// and read only by Init to look up the connection point.
    /// </summary>
    private IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Holds one sink helper per subscription, and all events share it, so helpers for different
    /// events sit side by side; it is null before the first add and again after the last remove.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// A null value here is the signal that makes every add accessor call Init; it is cleared
    /// together with the helper list when the last subscription is removed.
    /// </summary>
    private IConnectionPoint m_ConnectionPoint;
    /// <summary>
    /// Called only from add accessors, while the lock is held and the connection point is null. It
    /// replaces the helper list with a new empty one, which loses nothing because the list and the
    /// connection point are always set and cleared together.
    /// </summary>
    private void Init()
    {
      IConnectionPoint connectionPoint = (IConnectionPoint) null;
      // Builds the identifier of the outgoing interface from sixteen raw bytes;
      // FindConnectionPoint uses it to pick the matching connection point from the container.
      Guid guid = new Guid(new byte[16]
      {
        (byte) 183,
        (byte) 163,
        (byte) 64,
        (byte) 86,
        (byte) 195,
        (byte) 10,
        (byte) 252,
        (byte) 72,
        (byte) 171,
        (byte) 245,
        (byte) 12,
        (byte) 24,
        (byte) 93,
        (byte) 34,
        (byte) 8,
        (byte) 208
      });
      // A failing result from the container surfaces as an exception out of the add accessor,
      // before either field is assigned, and a null container fails here too.
      this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
      // The connection point is stored only after the lookup succeeds, so a failed lookup leaves
      // the provider uninitialised and the next add retries Init.
      this.m_ConnectionPoint = (IConnectionPoint) connectionPoint;
      // The list is created here rather than in the constructor, so it exists exactly while a
      // connection point is held.
      this.m_aEventSinkHelpers = new ArrayList();
    }
    /// <summary>
    /// Each add makes a separate COM registration, even for a delegate already added: adding the
    /// same handler twice creates two helpers with two cookies, and it then takes two removes to
    /// end both.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnConnectedEventHandler OnConnected
    {
      add
      {
        // Locking on the instance serialises Init, Advise and list changes across threads; every
        // add and remove accessor of every event takes this same lock.
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          // The helper object, not the delegate, is what gets registered with the connection
          // point. If Advise throws, the helper is never added to the list.
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          // The cookie identifies this one registration, and the remove accessor passes it to
          // Unadvise to end exactly this registration and no other.
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          // Only this event's delegate field is assigned here, and this event's remove accessor
          // matches helpers by this field alone.
          connectionEventsSinkHelper.m_OnConnectedDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      // Example: with helpers for OnConnected and OnNews listed, removing the OnConnected handler
      // sees count 2, so the connection point is kept; removing the OnNews handler next sees count
      // 1 and releases it.
      remove
      {
        lock (this)
        {
          // A null list means no event has any subscriber, either before the first add or after
          // the last remove, so there is nothing to undo.
          if (this.m_aEventSinkHelpers == null)
            return;
          // count is the list size before any removal; it bounds the loop, and a value of 1 marks
          // the removed helper as the last subscription of all events.
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            // Delegate equality, not reference identity, decides the match, so a separately
            // created delegate for the same target and method removes the subscription.
            if (aEventSinkHelper.m_OnConnectedDelegate != null && aEventSinkHelper.m_OnConnectedDelegate.Equals((object) value))
            {
              // The loop breaks right after RemoveAt, so the indices shifted by the removal are
              // never read.
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                // Releasing the wrapper and nulling both fields returns the provider to its
                // starting state, so a later add runs Init and looks up the connection point
                // afresh.
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Uses the same subscription scheme as OnConnected, with the handler kept in the helper's
    /// OnDisconnected field; helpers from every event share one list and one connection point.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnDisconnectedEventHandler OnDisconnected
    {
      add
      {
        lock (this)
        {
          // Any event's add may be the first one, so each add accessor checks for a missing
          // connection point and initialises on demand.
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnDisconnectedDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          // Only the first matching helper is removed; if the handler was added twice, a second
          // remove is needed to end the other registration.
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnDisconnectedDelegate != null && aEventSinkHelper.m_OnDisconnectedDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              // count equal to 1 means the list held just this helper, so after its removal no
              // event has subscribers left.
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Subscriptions here follow the same lifecycle as every other event, with the handler kept in
    /// the helper's OnContractDownloadCompleted field.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnContractDownloadCompletedEventHandler OnContractDownloadCompleted
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnContractDownloadCompletedDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          // Removing a handler that was never added, or removing after every subscription has
          // ended, does nothing: either the list is null or the loop finds no match.
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnContractDownloadCompletedDelegate != null && aEventSinkHelper.m_OnContractDownloadCompletedDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              // Unadvise ends the registration that was made with the cookie stored in this helper
              // when it was added.
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Because Init recreates the connection point and the list after a release, handlers can be
    /// added again after every handler has been removed.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnClosingMarketDataEventHandler OnClosingMarketData
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnClosingMarketDataDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnClosingMarketDataDelegate != null && aEventSinkHelper.m_OnClosingMarketDataDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              // Tracing a single subscriber: add leaves one helper in the list; remove captures
              // count 1, removes index 0, unadvises it, then releases the connection point and
              // clears both fields.
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Holding the lock across Advise and the list update keeps a concurrent remove from running
    /// while this handler's helper is only half registered.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnMatchInfoEventHandler OnMatchInfo
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnMatchInfoDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnMatchInfoDelegate != null && aEventSinkHelper.m_OnMatchInfoDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                // ReleaseComObject decrements the wrapper's reference count, and the field is
                // cleared next so no later call goes through the released wrapper.
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Subscribing stores the handler in the helper's OnTotalMatch field. Removal compares only
    /// that field, so a delegate added to another event is not removed here, even when it is the
    /// same delegate.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnTotalMatchEventHandler OnTotalMatch
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnTotalMatchDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnTotalMatchDelegate != null && aEventSinkHelper.m_OnTotalMatchDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// OnDayHighLow handlers count toward the shared list size, so the last remove here releases
    /// the connection point whenever subscriptions to other events have already been removed.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnDayHighLowEventHandler OnDayHighLow
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnDayHighLowDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnDayHighLowDelegate != null && aEventSinkHelper.m_OnDayHighLowDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Each handler gets its own helper and cookie: with three handlers on this event, the list
    /// holds three helpers and the connection point has three registrations.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnOpeningInfoEventHandler OnOpeningInfo
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnOpeningInfoDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnOpeningInfoDelegate != null && aEventSinkHelper.m_OnOpeningInfoDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// The remove loop scans the list from index 0, so when the same handler is listed more than
    /// once, the earliest registration is the one ended.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnSumOfOrderEventHandler OnSumOfOrder
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnSumOfOrderDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnSumOfOrderDelegate != null && aEventSinkHelper.m_OnSumOfOrderDelegate.Equals((object) value))
            {
              // The helper is taken out of the list first, then unregistered with the cookie it
              // kept since its add.
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// A null value on add is still advised and listed, with a null OnNews field; a null value on
    /// remove matches nothing, because the loop requires a non-null field before comparing.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnNewsEventHandler OnNews
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnNewsDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnNewsDelegate != null && aEventSinkHelper.m_OnNewsDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              // Unadvise runs while the connection point is still held, and the release below only
              // follows it when this was the last helper.
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// When this is the first handler of any event, adding it runs Init and the container lookup,
    /// so an exception from that lookup reaches the code using the += operator.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnUnderlyingIndexEventHandler OnUnderlyingIndex
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnUnderlyingIndexDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnUnderlyingIndexDelegate != null && aEventSinkHelper.m_OnUnderlyingIndexDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Removal unregisters the helper before checking whether it was the last one, so the source
    /// has already dropped the registration when the connection point wrapper is released.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnOrderBookDataEventHandler OnOrderBookData
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnOrderBookDataDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnOrderBookDataDelegate != null && aEventSinkHelper.m_OnOrderBookDataDelegate.Equals((object) value))
            {
              // Indices are read only up to the match, so removing one helper never skips or
              // revisits another in this pass.
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// A helper created for OnRecover is never reused for OnRecoverFinished, even when the same
    /// object handles both; each subscription has its own helper and cookie.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnRecoverEventHandler OnRecover
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnRecoverDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnRecoverDelegate != null && aEventSinkHelper.m_OnRecoverDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// If Advise throws here, nothing is added to the list, but a connection point that Init has
    /// just looked up stays held for later adds.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnSystemMessageEventHandler OnSystemMessage
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnSystemMessageDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnSystemMessageDelegate != null && aEventSinkHelper.m_OnSystemMessageDelegate.Equals((object) value))
            {
              // Removing a helper that is not the last one leaves the connection point and the
              // other registrations untouched.
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// A remove here while only helpers of other events remain leaves them all in place, because no
    /// OnRecoverFinished field matches.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnRecoverFinishedEventHandler OnRecoverFinished
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnRecoverFinishedDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnRecoverFinishedDelegate != null && aEventSinkHelper.m_OnRecoverFinishedDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Its accessors differ from those of the other events only in which helper field they read and
    /// write.
    /// </summary>
    public event IBradeRiaConnectionEvents_OnErrorMessageEventHandler OnErrorMessage
    {
      add
      {
        lock (this)
        {
          if (this.m_ConnectionPoint == null)
            this.Init();
          IBradeRiaConnectionEvents_SinkHelper connectionEventsSinkHelper = new IBradeRiaConnectionEvents_SinkHelper();
          int pdwCookie = 0;
          this.m_ConnectionPoint.Advise((object) connectionEventsSinkHelper, out pdwCookie);
          connectionEventsSinkHelper.m_dwCookie = pdwCookie;
          connectionEventsSinkHelper.m_OnErrorMessageDelegate = value;
          this.m_aEventSinkHelpers.Add((object) connectionEventsSinkHelper);
        }
      }
      remove
      {
        lock (this)
        {
          if (this.m_aEventSinkHelpers == null)
            return;
          int count = this.m_aEventSinkHelpers.Count;
          for (int index = 0; index < count; ++index)
          {
            IBradeRiaConnectionEvents_SinkHelper aEventSinkHelper = (IBradeRiaConnectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            if (aEventSinkHelper.m_OnErrorMessageDelegate != null && aEventSinkHelper.m_OnErrorMessageDelegate.Equals((object) value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              // The cookie passed here was stored in this same helper when it was added, which
              // pairs each Unadvise with its own Advise.
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              if (count == 1)
              {
                Marshal.ReleaseComObject((object) this.m_ConnectionPoint);
                this.m_ConnectionPoint = (IConnectionPoint) null;
                this.m_aEventSinkHelpers = (ArrayList) null;
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Only stores the container, so no connection point is looked up until the first add. The cast
    /// fails at once if the object lacks the container interface, while a null container is
    /// accepted here and fails only in Init.
    /// </summary>
    public IBradeRiaConnectionEvents_EventProvider(object container)
    {
      this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
    }
    public void Dispose()
    {
      // Invokes Finalize through reflection, which dispatches to the most derived override on this
      // instance, so any cleanup in a finalizer runs now, when Dispose is called.
      typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke((object) this, (object[]) null);
      // Suppressing finalization afterwards keeps the garbage collector from running the finalizer
      // a second time.
      GC.SuppressFinalize((object) this);
    }
  }
}
