/*
 * Names the kinds of change a list can report, numbered 0 to 5.
 */
namespace TheCodeKing.ActiveButtons.Utils
{
	internal enum ListModification
	{
		Cleared,
		ItemAdded,
		ItemModified,
		ItemRemoved,
		RangeAdded,
		RangeRemoved
	}
}
