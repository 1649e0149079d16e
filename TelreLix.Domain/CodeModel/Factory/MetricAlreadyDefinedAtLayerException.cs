/*
 * Signals that a metric abbreviation is already registered at a layer, carrying only a message.
 */
using System;

namespace TelreLix.Domain.CodeModel.Factory
{
    class MetricAlreadyDefinedAtLayerException : Exception
    {
        public MetricAlreadyDefinedAtLayerException(string msg)
            : base(msg)
        {
        }
    }
}
