/*
 * Holds integer and float threshold settings for disharmony checks as plain settable properties,
 * each zero until assigned, with no validation.
 */
namespace TelreLix.Domain.CodeModel.Config
{
    public class DisharmonyConfig
    {
        public int ClassHighThreshold { get; set; }

        public float CyclomaticComplexityPerMethodHigh { get; set; }

        public int Serveral { get; set; }

        public int High { get; set; }

        public int Many { get; set; }

        public int Few { get; set; }
    }
}
