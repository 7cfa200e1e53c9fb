using System.Collections.Generic;

namespace MelvoTra
{
	/// <summary>
	/// List of SumOfOrderData records handed to OnRecoverSumOfOrders.
	/// </summary>
	public class SumOfOrderDataList : List<SumOfOrderData>
	{
	}
}
