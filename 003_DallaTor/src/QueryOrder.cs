namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of QueryOrderClass, as the type library import declares it: the default
    /// interface IQueryOrder, with CoClass naming the class that
    /// `new QueryOrder()` creates.
    /// </summary>
    [ComImport, Guid("DB547383-83F6-479D-93ED-730E90101F32"), CoClass(typeof(QueryOrderClass))]
    public interface QueryOrder : IQueryOrder
    {
    }
}
