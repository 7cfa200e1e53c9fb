namespace DallaTor
{
    using System.Collections.Generic;

    /// <summary>
    /// What the stand-in connection (stubs/DallaTor) needs of a request object: the order server
    /// verb and the fields the program set.
    /// </summary>
    internal interface IStandInRequest
    {
        string Verb { get; }
        string UserDefineData { get; }
        Dictionary<string, string> Fields();
    }
}
