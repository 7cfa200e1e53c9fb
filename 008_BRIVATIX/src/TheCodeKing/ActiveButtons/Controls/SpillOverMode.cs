namespace TheCodeKing.ActiveButtons.Controls
{
	/// <summary>
	/// Overlap mode determines how sub menus are expanded
	/// when there is not enough room to display them at the
	/// current height
	/// </summary>
	internal enum SpillOverMode
	{
		/// <summary>
		/// Hides the sub menus until there is enough room to display them
		/// </summary>
		Hide,
		/// <summary>
		/// Increases the size of the button to accomodate the sub menus
		/// </summary>
		IncreaseSize
	}
}
