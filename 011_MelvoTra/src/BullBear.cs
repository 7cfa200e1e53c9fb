namespace MelvoTra
{
	/// <summary>
	/// 多空轉換價 record (OnBullBearInfo).
	/// </summary>
	public struct BullBear
	{
	}
}
