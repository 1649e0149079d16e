/*
 * An exception that carries only a message and adds no data of its own.
 */
using System;

namespace TelreLix.Domain.CodeModel
{
    public class MetricValueException : Exception
    {
        public MetricValueException(string msg)
            : base(msg)
        {
        }
    }
}
