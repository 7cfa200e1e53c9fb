using System.Collections.Generic;

namespace TheCodeKing.ActiveButtons.Controls
{
	/// <summary>
	/// The IActiveItems interface defines the collection of items hosted by an
	/// <see cref="T:TheCodeKing.ActiveButtons.Controls.IActiveMenu" />.
	/// </summary>
	public interface IActiveItems : IList<IActiveItem>
	{
	}
}
