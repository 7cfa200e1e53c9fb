using TheCodeKing.ActiveButtons.Controls.Themes;

namespace TheCodeKing.ActiveButtons.Controls
{
	/// <summary>
	/// The ThemeItem defines the required properties of an Item that
	/// will be sent to a theme for processing.
	/// </summary>
	internal interface ThemedItem
	{
		/// <summary>
		/// The current Theme.
		/// </summary>
		ITheme Theme { get; set; }

		/// <summary>
		/// The offset from the top of the containing control.
		/// </summary>
		int Top { get; set; }

		/// <summary>
		/// The offset from the left of the containing control.
		/// </summary>
		int Left { get; set; }
	}
}
