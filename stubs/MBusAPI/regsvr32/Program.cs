// Stand-in for the Windows tool regsvr32.exe, which 008 starts (Process.Start("regsvr32.exe", " /s " + dll))
// before it checks a COM server's registration in HKCR. Like the tool, it loads the named server and
// calls its DllRegisterServer (DllUnregisterServer with /u); the servers here are managed stand-ins
// (stubs/MBusAPI), so it loads the file as an assembly and calls the public static method of that
// name, which writes the keys into Mono's registry. Mono runs this file when the program starts
// "regsvr32.exe" from its folder (the build puts it beside BRIVATIX.exe).
//   mono regsvr32.exe [/s] [/u] <file>
// Exit codes as the tool's: 0 done, 1 bad arguments, 3 the file can't be loaded, 4 no such entry
// point, 5 the entry point failed. /s leaves out the messages (the tool's message boxes).
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Regsvr32
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			bool silent = args.Any(a => a.Equals("/s", StringComparison.OrdinalIgnoreCase));
			bool unregister = args.Any(a => a.Equals("/u", StringComparison.OrdinalIgnoreCase));
			// The switches are /s, /u, /n, /c and /i[:cmdline]; anything else is the file (an absolute path here).
			string file = args.LastOrDefault(a => !(a.Length >= 2 && a[0] == '/' && "sunci".IndexOf(char.ToLowerInvariant(a[1])) >= 0 && (a.Length == 2 || a[2] == ':')));
			if (file == null)
				return Report(silent, 1, "usage: regsvr32 [/s] [/u] <file>");
			string entry = unregister ? "DllUnregisterServer" : "DllRegisterServer";
			Assembly asm;
			try
			{
				asm = Assembly.LoadFrom(Path.GetFullPath(file));
			}
			catch (Exception ex)
			{
				return Report(silent, 3, "LoadLibrary(\"" + file + "\") failed: " + ex.Message);
			}
			MethodInfo m = asm.GetExportedTypes()
				.Select(t => t.GetMethod(entry, BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null))
				.FirstOrDefault(x => x != null);
			if (m == null)
				return Report(silent, 4, file + " was loaded, but the entry-point " + entry + " was not found.");
			try
			{
				object r = m.Invoke(null, null);
				if (r is int && (int) r != 0)
					return Report(silent, 5, entry + " in " + file + " failed with " + r + ".");
			}
			catch (TargetInvocationException ex)
			{
				return Report(silent, 5, entry + " in " + file + " failed: " + ex.InnerException.Message);
			}
			return Report(silent, 0, entry + " in " + file + " succeeded.");
		}

		static int Report(bool silent, int code, string text)
		{
			if (!silent)
				(code == 0 ? Console.Out : Console.Error).WriteLine(text);
			return code;
		}
	}
}
