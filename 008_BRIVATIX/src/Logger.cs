/*
 * Queues trace messages from any thread and writes them to Global.swTraceLog on one background
 * thread started by Init, while OrderLog writes to Global.swLog directly on the caller's thread.
 * WriteTraceLog2Q pushes an enqueue timestamp and a message onto two parallel queues and signals
 * an event. The writer thread pops one pair at a time and sleeps on that event once the queues are
 * empty. Each trace line carries both the write time and the enqueue time, so queueing delay shows
 * in the log.
 */
using System;
namespace BRIVATIX
{
	using System.Diagnostics;
	using System.Threading;
	using System.Windows.Forms;
	
	
	public class Logger
	{
		private static Thread ThreadLoggerAPI = null;
		
		/// <summary>
		/// Holds the enqueue time of each entry in swTraceLogQ. The pairs line up because
		/// WriteTraceLog2Q pushes the time before the message and WriteTraceLogOneRecord pops the
		/// message before the time.
		/// </summary>
		private static MSQueue<DateTime> swTraceLogTimeQ = new MSQueue<DateTime>();
		private static MSQueue<object> swTraceLogQ = new MSQueue<object>();
		
		private static AutoResetEvent swTraceLogQEvent = new AutoResetEvent(false);
		public static void Init()
		{
			ThreadLoggerAPI = new Thread(Process);
			ThreadLoggerAPI.Priority = ThreadPriority.Normal;
			ThreadLoggerAPI.IsBackground = true;
			ThreadLoggerAPI.Start();
			
		}
		
		
		/// <summary>
		/// Once Global.IsPushLoadComplete is set, each pass sleeps 100 ms before writing one
		/// record, which limits trace output to about ten lines a second. When nothing is left, it
		/// flushes the writer and blocks until the next WriteTraceLog2Q call.
		/// </summary>
		static void Process()
		{
			while (true) {
				if (Global.IsPushLoadComplete) {
					Thread.Sleep(100);
				}
				if (!WriteTraceLogOneRecord()) {
					Global.swTraceLog.Flush();
					swTraceLogQEvent.WaitOne();
				}
			}
		}
		
		
		/// <summary>
		/// Blocks the caller until the main form's UI thread has run an empty delegate; tag is not
		/// used.
		/// </summary>
		public static void CheckMainThread(string tag)
		{
		
			Global.frmMain.Invoke(new MethodInvoker(
					delegate() {
						return;
					}
				));
			
		}
		
		public static void TraceLog(string context, Exception err)
		{
			StackTrace trace = new StackTrace(err, true);
			WriteTraceLog2Q(context + "\n" + err.ToString()
				+ "\n" + trace.GetFrame(0).GetMethod().Name
				+ "\n" + "Line: " + trace.GetFrame(0).GetFileLineNumber()
				+ "\n" + "\nColumn: " + trace.GetFrame(0).GetFileColumnNumber());
		}
		
		
		public static void TraceLog(object context)
		{
			WriteTraceLog2Q(context);
		}
		
		public static void WriteTraceLog2Q(object context)
		{
			swTraceLogTimeQ.Enqueue(DateTime.Now);
			swTraceLogQ.Enqueue(context);
			swTraceLogQEvent.Set();
		}
		
		public static void WriteTraceLogAllOut()
		{
			// Writes every queued record on the calling thread and does not flush the writer.
			do {
				
			} while (WriteTraceLogOneRecord());
		}
		
		static object _tracelog = new object();
		
		static bool WriteTraceLogOneRecord()
		{
			object context = new object();
			DateTime dtTraceLogOutput = new DateTime();
			
			bool b = false;
			lock (_tracelog) {
				b = swTraceLogQ.Dequeue(ref context) && swTraceLogTimeQ.Dequeue(ref dtTraceLogOutput);
			}
		
			if (b) {
				// A line looks like "09:15:02.120  09:15:02.118 text". The first time is when the
				// line is written and the second is when it was queued; the two spaces come from
				// the format's trailing space plus the separator.
				Global.swTraceLog.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + " " + dtTraceLogOutput.ToString("HH:mm:ss.fff ") + context.ToString());
				return true;
			} else {
				return false;
			}
		}
		
		public static void OrderLog(object context)
		{
			lock (Global.swLog) {
				Global.swLog.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + context.ToString());
			}
		}
		
		public static void OrderLog(params object[] context)
		{
		
			string s = "";
			for (int i = 0; i < context.Length; i++) {
				s += context[i].ToString() + " ";
			}
			// The string binds to OrderLog(object), not back to this overload, and the text keeps
			// the trailing space added after the last item.
			OrderLog(s);
		
		}
		
		public static void TraceLog(bool condition, params object[] context)
		{
			if (condition) {
				// The object[] binds to TraceLog(params object[]) in normal form, so the items are
				// joined, not logged as one array object.
				TraceLog(context);
			}
		}
		
		
		public static void TraceLog(params object[] context)
		{
			// O2S turns nulls into empty strings, so ("a", null, 3) is queued as "a  3".
			string[] conv = Array.ConvertAll<object, string>(context, new Converter<object, string>(O2S));
			WriteTraceLog2Q(string.Join(" ", conv));
			
		}
		
		
		public static void TraceLogFlush(string context)
		{
			WriteTraceLog2Q(context);
			Global.swTraceLog.Flush();
		
			
		}
		
		public static void TraceLogFlush(params string[] context)
		{
			WriteTraceLog2Q(string.Join(" ", context));
			Global.swTraceLog.Flush();
		}
		
		
		public static void TraceLogFlushConsole(string context)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + context);
			WriteTraceLog2Q(context);
			Global.swTraceLog.Flush();
		}
		
		public static void WriteDebug(object context)
		{
		}
		
		public static void WriteDebug(params object[] context)
		{
			string[] conv = Array.ConvertAll<object, string>(context, new Converter<object, string>(O2S));
		}
		
		public static string O2S(object o)
		{
			if (o == null) {
				return "";
			} else {
				return o.ToString();
			}
		}
	}
	
	
}
