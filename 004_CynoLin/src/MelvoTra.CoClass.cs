using System.Runtime.InteropServices;

namespace CynoLin
{
	/// <summary>
	/// Coclass interface of the quote control: the type-library name that MelvoTraClass implements,
	/// joining the dispatch interface and the event interface under the control's own name.
	/// </summary>
	[ComImport]
	[Guid("48BD1D0C-21D8-4B72-8850-9909A7D8C205")]
	[CoClass(typeof(MelvoTraClass))]
	public interface MelvoTra : _DMelvoTra, _DMelvoTraEvents_Event
	{
	}
}
