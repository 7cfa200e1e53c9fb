using System.Windows.Forms;

namespace TheCodeKing.ActiveButtons.Controls
{
	/// <summary>
	/// The IActiveMenu interface defines the behaviours required of an object
	/// to function as a menu that can host menu items.
	/// </summary>
	public interface IActiveMenu
	{
		/// <summary>
		/// Gets the items defined in the menu.
		/// </summary>
		/// <value>An <see cref="T:TheCodeKing.ActiveButtons.Controls.IActiveItems" />  collection.</value>
		IActiveItems Items { get; }

		/// <summary>
		/// Gets or sets the tooltip for the menu.
		/// </summary>
		/// <value>A <see cref="T:System.Windows.Forms.ToolTip" /> object.</value>
		ToolTip ToolTip { get; set; }
	}
}
