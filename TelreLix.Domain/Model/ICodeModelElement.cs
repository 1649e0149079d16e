/*
 * Contract every code model element fulfils: accepting a visitor, pointing to its owning code
 * model, and carrying a FamixId and a fixed MetricLayer. Metric values are stored and looked up by
 * abbreviation, with float and bool setters, plain getters, and getters that take an extra value
 * of the same type. AddBidirectional takes another element. TypeDefinition implements Accept by
 * calling visitor.Visit(this) and answers Layer with MetricLayer.Type.
 */
using System.Collections;
using System.Collections.Generic;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// All elements that can be attached to a code model
    /// </summary>
    public interface ICodeModelElement
    {
        #region Visitor pattern
        void Accept(ICodeModelVisitor visitor);
        #endregion

        #region Metric Model
        ICodeModel Owner { get; set; }
        #endregion

        #region Metric Stuff
        int FamixId { get; set; }
        TelreLix.Domain.CodeModel.MetricLayer Layer { get; }

        ICollection<TelreLix.Domain.CodeModel.MetricValue> MetricValues { get; }
        void SetMetricValue(string abbreviation, float value);
        float GetFloatMetricValue(string abbreviation);
        float GetFloatMetricValue(string abbreviation, float valueIfUnknown);
        void SetMetricValue(string abbreviation, bool value);
        bool GetBoolMetricValue(string abbreviation);
        bool GetBoolMetricValue(string abbreviation, bool valueIfUnknown);
        #endregion
        #region Bidirectional associations

        void AddBidirectional(ICodeModelElement element);
        #endregion
    }
}
