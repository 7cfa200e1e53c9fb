using System.Drawing;

namespace TheCodeKing.ActiveButtons.Controls.Themes
{
	/// <summary>
	/// Defines the required styles to create an Active Button theme.
	/// </summary>
	internal interface ITheme
	{
		/// <summary>
		/// Gets whether the theme should be diaplayed.
		/// </summary>
		/// <value><b>True</b> if the theme should be displayed, otherwise <b>false</b>.</value>
		bool IsDisplayed { get; }

		/// <summary>
		/// The expected value of <see cref="P:System.Windows.Forms.Control.BackColor" />
		/// when using the theme. Setting the controls
		/// <see cref="P:System.Windows.Forms.Control.BackColor" /> to a different value
		/// will result in transparency issues. By diaplying this property in the IDE, theme
		/// designers are expected to screenshot the control as it appears at design time for
		/// other users to work with.
		/// </summary>
		/// <value>Returns the color expected by the theme.</value>
		Color BackColor { get; }

		/// <summary>
		/// Gets the expected size of the control box when using the theme, this
		/// will be set by the control at run time.
		/// </summary>
		/// <value>The active button control boxes size.</value>
		Size ControlBoxSize { get; }

		/// <summary>
		/// Gets the offsets required to allow space for form trimming.
		/// </summary>
		/// <value>The x offset is used to define of the left image of the
		/// button starts.</value>
		Point ButtonOffset { get; }

		/// <summary>
		/// Gets the expected size of the system border which surounds the window.
		/// </summary>
		/// <value>The frame border.</value>
		Size FrameBorder { get; }

		/// <summary>
		/// Gets the expected size of the system buttons.
		/// </summary>
		/// <value>The size of the system button.</value>
		Size SystemButtonSize { get; }
	}
}
