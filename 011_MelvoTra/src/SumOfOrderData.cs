namespace MelvoTra
{
	/// <summary>
	/// 委託統計 record of the chart connection (OnLastSumOfOrder).
	/// </summary>
	public struct SumOfOrderData
	{
	}
}
