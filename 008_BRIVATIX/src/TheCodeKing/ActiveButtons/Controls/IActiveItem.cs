namespace TheCodeKing.ActiveButtons.Controls
{
	/// <summary>
	/// The IActiveItem interface defines the essential behaviours of an object
	/// capable of being placed into an items array.
	/// </summary>
	public interface IActiveItem
	{
		/// <summary>
		/// The offset from the top position of the parent control.
		/// </summary>
		/// <value>An integer representing <b>pixels</b>.</value>
		int Top { get; }

		/// <summary>
		/// The offset from the left position of the parent control.
		/// </summary>
		/// <value>An integer representing <b>pixels</b>.</value>
		int Left { get; }

		/// <summary>
		/// The width of the item.
		/// </summary>
		/// <value>An integer representing <b>pixels</b>.</value>
		int Width { get; }

		/// <summary>
		/// The height of the item.
		/// </summary>
		/// <value>An integer representing <b>pixels</b>.</value>
		int Height { get; }
	}
}
