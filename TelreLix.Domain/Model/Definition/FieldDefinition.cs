/*
 * Describes one field of a type: its declared type, enclosing type, visibility and static and
 * read-only flags, with visitor dispatch and an empty metric list.
 */
namespace TelreLix.Domain.Model.Definition
{
    using System;
    using System.Collections.Generic;


    public class FieldDefinition : AbstractCodeModelElement, IFieldDefinition
    {
        public virtual ITypeDefinition Type { get; set; }

        public virtual MemberVisibility Visibility { get; set; }

        public virtual ITypeDefinition EnclosingType { get; set; }

        public virtual bool IsStatic { get; set; }

        public virtual bool IsReadOnly { get; set; }


        /// <summary>
        /// Replaces any previously set Type rather than collecting several.
        /// </summary>
        public void AddTypeDefinition(ITypeDefinition typeDefinition)
        {
            this.Type = typeDefinition;
        }

        /// <summary>
        /// Dispatches to the visitor's Visit overload for this element.
        /// </summary>
        public override void Accept(ICodeModelVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override IList<MetricDetail> AllMetrics()
        {
            return new List<MetricDetail>();
        }

        public override TelreLix.Domain.CodeModel.MetricLayer Layer => TelreLix.Domain.CodeModel.MetricLayer.Field;
    }
}
