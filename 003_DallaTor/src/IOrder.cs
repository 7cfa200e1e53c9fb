namespace DallaTor
{
    /// <summary>
    /// The order key the program (008) gives each asynchronous request; the later type library it
    /// was written against carries it on IOrder. It comes back as "UDD" in the OnOrderAck /
    /// OnOrderConfirm values.
    /// </summary>
    public partial interface IOrder
    {
        string UserDefineData { get; set; }
    }
}
