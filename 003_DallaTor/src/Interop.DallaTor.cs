/*
 * Bridges COM connection-point callbacks to .NET events for two connection types. For each event
 * interface, a sink helper implements the COM callbacks and forwards each one to a delegate field.
 * The matching event provider looks up the source's connection point on the first subscription,
 * advises one new sink for each added handler, and keeps those sinks, with their cookies, in a
 * list. Removing the last handler, or disposing, unadvises and releases the connection point, so a
 * later add starts over through Init. All subscription state is guarded by a lock on the provider.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
namespace DallaTor{

	/// <summary>
	/// One sink serves exactly one handler. The provider fills only one delegate field, and the
	/// null checks make the other callback do nothing, so a callback that reaches every advised
	/// sink fires only in the sinks subscribed to that event.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class IOdrConnectionEvents_SinkHelper : DallaTor.IOdrConnectionEvents
	{
		public DallaTor.IOdrConnectionEvents_OnDisconnectEventHandler m_OnDisconnectDelegate;
		public DallaTor.IOdrConnectionEvents_OnSocketErrorEventHandler m_OnSocketErrorDelegate;
		/// <summary>
		/// The token returned by Advise; Unadvise needs it to detach this particular sink.
		/// </summary>
		public int m_dwCookie;

		public void OnDisconnect(DallaTor.OdrConnection connection)
		{
			// Advise runs before the provider stores the delegate, so a callback arriving in that
			// gap sees null here and is dropped.
			if ((m_OnDisconnectDelegate != null))
			{
				m_OnDisconnectDelegate(connection);
			}
		}

		public void OnSocketError(DallaTor.OdrConnection connection, int errorCode)
		{
			if ((m_OnSocketErrorDelegate != null))
			{
				m_OnSocketErrorDelegate(connection, errorCode);
			}
		}

		internal IOdrConnectionEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			m_OnDisconnectDelegate = null;
			m_OnSocketErrorDelegate = null;
		}
	}

	/// <summary>
	/// The connection point and the sink list are both null until the first add, and both return to
	/// null together when the last sink leaves. A null m_ConnectionPoint is therefore the signal to
	/// run Init.
	/// </summary>
	internal sealed class IOdrConnectionEvents_EventProvider : DallaTor.IOdrConnectionEvents_Event, IDisposable
	{
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// The fixed GUID identifies the outgoing event interface whose connection point is
			// requested. A failed lookup throws, which leaves m_ConnectionPoint null, so the next
			// add tries Init again.
			System.Guid sourceGuid = new System.Guid(new byte[] { 124, 129, 199, 52, 159, 167, 55, 76, 177, 30, 147, 88, 124, 102, 125, 37 });
			m_ConnectionPointContainer.FindConnectionPoint(ref sourceGuid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public event DallaTor.IOdrConnectionEvents_OnDisconnectEventHandler OnDisconnect
		{
			add
			{
				bool lockTaken = false;
				try
				{
					// The lockTaken flag lets finally release the monitor only if it was actually
					// entered.
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_ConnectionPoint == null))
					{
						Init();
					}
					DallaTor.IOdrConnectionEvents_SinkHelper sink = new DallaTor.IOdrConnectionEvents_SinkHelper();
					int cookie = 0;
					// Each add advises a separate sink, so adding the same delegate twice yields
					// two cookies and two calls per event.
					m_ConnectionPoint.Advise(sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnDisconnectDelegate = value;
					// The sink is listed only after Advise succeeds; if Advise throws, nothing is
					// recorded and the lock is still released.
					m_aEventSinkHelpers.Add(sink);
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					// A null list means nothing is subscribed (never added, all removed, or
					// disposed), so remove does nothing; a delegate that matches no sink also
					// falls through.
					if ((m_aEventSinkHelpers != null))
					{
						// count is read before RemoveAt, and the loop breaks straight after
						// removing, so the shortened list is never indexed.
						int count = m_aEventSinkHelpers.Count;
						for (int index = 0; (index < count); index = (index + 1))
						{
							DallaTor.IOdrConnectionEvents_SinkHelper sink = ((DallaTor.IOdrConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
							// Delegate.Equals compares target and method, or the whole invocation
							// list for combined delegates, so an equal but separate delegate
							// instance still matches.
							if (((sink.m_OnDisconnectDelegate != null) 
										&& sink.m_OnDisconnectDelegate.Equals(value)))
							{
								// Only the first matching sink goes, so a handler that was added
								// twice needs two removals.
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sink.m_dwCookie);
								// count <= 1 means the removed sink was the last one. Example: A
								// on OnDisconnect and B on OnSocketError give count 2, so removing
								// A keeps the point. Removing B then sees count 1, releases the
								// point and nulls both fields.
								if ((count <= 1))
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
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
		}

		public event DallaTor.IOdrConnectionEvents_OnSocketErrorEventHandler OnSocketError
		{
			add
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_ConnectionPoint == null))
					{
						Init();
					}
					DallaTor.IOdrConnectionEvents_SinkHelper sink = new DallaTor.IOdrConnectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sink, out cookie);
					sink.m_dwCookie = cookie;
					// Only the socket-error field is set, so this sink ignores disconnect
					// callbacks.
					sink.m_OnSocketErrorDelegate = value;
					m_aEventSinkHelpers.Add(sink);
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_aEventSinkHelpers != null))
					{
						int count = m_aEventSinkHelpers.Count;
						for (int index = 0; (index < count); index = (index + 1))
						{
							DallaTor.IOdrConnectionEvents_SinkHelper sink = ((DallaTor.IOdrConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
							if (((sink.m_OnSocketErrorDelegate != null) 
										&& sink.m_OnSocketErrorDelegate.Equals(value)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sink.m_dwCookie);
								if ((count <= 1))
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
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
		}

		/// <summary>
		/// Casting a COM object performs a QueryInterface, so a source without
		/// IConnectionPointContainer fails here with InvalidCastException rather than at the first
		/// subscription.
		/// </summary>
		public IOdrConnectionEvents_EventProvider(object connectionPointContainer)
		{
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainer));
		}

		/// <summary>
		/// Unadvises every remaining sink, releases the connection point and suppresses finalization.
		/// </summary>
		public void Dispose()
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				// A second Dispose finds m_ConnectionPoint null and skips straight to
				// SuppressFinalize.
				if ((m_ConnectionPoint != null))
				{
					// Sinks are unadvised whichever event they serve, and then the shared point is
					// released once.
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						DallaTor.IOdrConnectionEvents_SinkHelper sink = ((DallaTor.IOdrConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						m_ConnectionPoint.Unadvise(sink.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// The same one-handler-per-sink pattern with three callbacks; the order callbacks pass the
	/// connection and a NameValue object straight through to the handler.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public sealed class IASyncConnectionEvents_SinkHelper : DallaTor.IASyncConnectionEvents
	{
		public DallaTor.IASyncConnectionEvents_OnDisconnectEventHandler m_OnDisconnectDelegate;
		public DallaTor.IASyncConnectionEvents_OnOrderAckEventHandler m_OnOrderAckDelegate;
		public DallaTor.IASyncConnectionEvents_OnOrderConfirmEventHandler m_OnOrderConfirmDelegate;
		public int m_dwCookie;

		public void OnDisconnect(DallaTor.ASyncConnection connection)
		{
			if ((m_OnDisconnectDelegate != null))
			{
				m_OnDisconnectDelegate(connection);
			}
		}

		public void OnOrderAck(DallaTor.ASyncConnection connection, DallaTor.NameValue values)
		{
			if ((m_OnOrderAckDelegate != null))
			{
				m_OnOrderAckDelegate(connection, values);
			}
		}

		public void OnOrderConfirm(DallaTor.ASyncConnection connection, DallaTor.NameValue values)
		{
			if ((m_OnOrderConfirmDelegate != null))
			{
				m_OnOrderConfirmDelegate(connection, values);
			}
		}

		internal IASyncConnectionEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			m_OnDisconnectDelegate = null;
			m_OnOrderAckDelegate = null;
			m_OnOrderConfirmDelegate = null;
		}
	}

	/// <summary>
	/// Follows the same lifecycle as the provider above, but three events share one sink list and
	/// one connection point. The point is released only when no sink for any of the three events
	/// remains.
	/// </summary>
	internal sealed class IASyncConnectionEvents_EventProvider : DallaTor.IASyncConnectionEvents_Event, IDisposable
	{
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// The GUID of the asynchronous event interface; it must match an interface the source
			// exposes, or FindConnectionPoint throws.
			System.Guid sourceGuid = new System.Guid(new byte[] { 201, 23, 131, 180, 191, 43, 104, 72, 130, 117, 237, 5, 220, 18, 175, 242 });
			m_ConnectionPointContainer.FindConnectionPoint(ref sourceGuid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public event DallaTor.IASyncConnectionEvents_OnDisconnectEventHandler OnDisconnect
		{
			add
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_ConnectionPoint == null))
					{
						Init();
					}
					DallaTor.IASyncConnectionEvents_SinkHelper sink = new DallaTor.IASyncConnectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnDisconnectDelegate = value;
					m_aEventSinkHelpers.Add(sink);
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_aEventSinkHelpers != null))
					{
						int count = m_aEventSinkHelpers.Count;
						for (int index = 0; (index < count); index = (index + 1))
						{
							DallaTor.IASyncConnectionEvents_SinkHelper sink = ((DallaTor.IASyncConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
							if (((sink.m_OnDisconnectDelegate != null) 
										&& sink.m_OnDisconnectDelegate.Equals(value)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sink.m_dwCookie);
								if ((count <= 1))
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
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
		}

		public event DallaTor.IASyncConnectionEvents_OnOrderAckEventHandler OnOrderAck
		{
			add
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_ConnectionPoint == null))
					{
						Init();
					}
					DallaTor.IASyncConnectionEvents_SinkHelper sink = new DallaTor.IASyncConnectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnOrderAckDelegate = value;
					m_aEventSinkHelpers.Add(sink);
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_aEventSinkHelpers != null))
					{
						int count = m_aEventSinkHelpers.Count;
						for (int index = 0; (index < count); index = (index + 1))
						{
							DallaTor.IASyncConnectionEvents_SinkHelper sink = ((DallaTor.IASyncConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
							if (((sink.m_OnOrderAckDelegate != null) 
										&& sink.m_OnOrderAckDelegate.Equals(value)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sink.m_dwCookie);
								// count covers sinks for all three events together. Example: one
								// OnDisconnect sink and one OnOrderAck sink give count 2, so
								// removing the ack handler keeps the point alive.
								if ((count <= 1))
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
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
		}

		public event DallaTor.IASyncConnectionEvents_OnOrderConfirmEventHandler OnOrderConfirm
		{
			add
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_ConnectionPoint == null))
					{
						Init();
					}
					DallaTor.IASyncConnectionEvents_SinkHelper sink = new DallaTor.IASyncConnectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnOrderConfirmDelegate = value;
					m_aEventSinkHelpers.Add(sink);
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this, ref lockTaken);
					if ((m_aEventSinkHelpers != null))
					{
						int count = m_aEventSinkHelpers.Count;
						for (int index = 0; (index < count); index = (index + 1))
						{
							DallaTor.IASyncConnectionEvents_SinkHelper sink = ((DallaTor.IASyncConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
							if (((sink.m_OnOrderConfirmDelegate != null) 
										&& sink.m_OnOrderConfirmDelegate.Equals(value)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sink.m_dwCookie);
								if ((count <= 1))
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
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(this);
					}
				}
			}
		}

		public IASyncConnectionEvents_EventProvider(object connectionPointContainer)
		{
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainer));
		}

		/// <summary>
		/// Unadvises the sinks for all three events and releases the point. An add after Dispose
		/// sees m_ConnectionPoint null, runs Init and subscribes again.
		/// </summary>
		public void Dispose()
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);
				if ((m_ConnectionPoint != null))
				{
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						DallaTor.IASyncConnectionEvents_SinkHelper sink = ((DallaTor.IASyncConnectionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
						m_ConnectionPoint.Unadvise(sink.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			System.GC.SuppressFinalize(this);
		}
	}

  /// <summary>
  /// Zero means success and every failure value is negative. The last two members reuse 0 and -2,
  /// so crSuccess equals crSucceed and crServerTimeout equals crTimeout. A switch can label each
  /// value with only one of these names, and ToString may print either one.
  /// </summary>
  [Guid("EFAB5E00-003C-464E-898D-776F736DC604")]
  public enum ConnectResultEnum : int
  {
    crSucceed = 0,
    crFailed = -1,
    crTimeout = -2,
    crNotInitialize = -3,
    crAlreadyConnected = -4,
    // Names the program (008) uses, from the later type library it was written against.
    crSuccess = 0,
    crServerTimeout = -2,
  }
}
