// Stand-in for the self-registration of the COM server MBusAPI.dll (its DllRegisterServer /
// DllUnregisterServer exports, which regsvr32 calls): the ProgID key that 008's BRIVATIX7227 checks,
// HKCR\MBusAPI.MdMessage with the class id that it names, in Mono's registry. regsvr32/ stands in
// for the tool that calls it.
using Microsoft.Win32;

namespace MBusAPI
{
	public static class Registration
	{
		const string ProgId = "MBusAPI.MdMessage";
		const string ClsId = "{446A5F7C-C0CD-4AF0-83AD-3E0097A7DFE8}";

		public static int DllRegisterServer()
		{
			using (RegistryKey k = Registry.ClassesRoot.CreateSubKey(ProgId))
			{
				k.SetValue("", "MdMessage Class (stand-in: stubs/MBusAPI)");
				using (RegistryKey c = k.CreateSubKey("CLSID"))
					c.SetValue("", ClsId);
			}
			return 0;
		}

		public static int DllUnregisterServer()
		{
			Registry.ClassesRoot.DeleteSubKeyTree(ProgId, false);
			return 0;
		}
	}
}
