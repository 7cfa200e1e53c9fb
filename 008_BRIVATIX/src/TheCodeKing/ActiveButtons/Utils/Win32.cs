using System;
using System.Runtime.InteropServices;

namespace TheCodeKing.ActiveButtons.Utils
{
	/// <summary>
	/// Desktop Window Manager queries, for sizing windows whose frame grows when composition is on.
	/// </summary>
	internal static class Win32
	{
		[DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
		private static extern int NativeDwmIsCompositionEnabled(out bool enabled);

		/// <summary>
		/// True when desktop composition (Aero) is on. Systems without dwmapi.dll (before Vista,
		/// or Mono) have no composition.
		/// </summary>
		public static bool DwmIsCompositionEnabled
		{
			get
			{
				try
				{
					bool enabled;
					return NativeDwmIsCompositionEnabled(out enabled) == 0 && enabled;
				}
				catch (DllNotFoundException)
				{
					return false;
				}
				catch (EntryPointNotFoundException)
				{
					return false;
				}
			}
		}
	}
}
