/*
 * An exception for business-rule failures that can carry an integer Code. Only the two-argument
 * constructor sets Code; the others leave it at 0.
 */
using System;
using System.Runtime.Serialization;

namespace Utilities
{
    [Serializable]
    public class BusinessException : Exception, ISerializable
    {
        public int Code { get; set; }

        public BusinessException(string message, int code) : base(message)
        {
            Code = code;
        }

        public BusinessException(string message) : base(message) { }

        public BusinessException(string message, Exception innerException) : base(message, innerException) { }
    }
}
