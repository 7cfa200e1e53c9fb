/*
 * An exception type with no state of its own; every constructor passes its arguments unchanged to
 * the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace BRIVATIX
{
    [Serializable]
    public class ChineseFormatException :Exception
    {
        public ChineseFormatException()
        {
        }

        public ChineseFormatException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Used during deserialization; the base constructor restores the message and inner
        /// exception from info.
        /// </summary>
        protected ChineseFormatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ChineseFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
