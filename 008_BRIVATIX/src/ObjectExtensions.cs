namespace BRIVATIX
{
    /// <summary>
    /// value.ConvertSafe&lt;T&gt;() as written on cells, texts and fields: the same conversion as
    /// lib.ConvertSafe.
    /// </summary>
    public static class ObjectExtensions
    {
        public static T ConvertSafe<T>(this object inValue)
        {
            return lib.ConvertSafe<T>(inValue);
        }
    }
}
