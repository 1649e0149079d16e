/*
 * Code model element for a method or property parameter, holding its type, enclosing member,
 * position and passing flags. Layer returns Method, so the base constructor preloads the method
 * layer's metric definitions for each parameter, and metric lookups accept those abbreviations.
 * Accept dispatches to the IParameterDefinition overload of Visit, and AllMetrics returns a new
 * empty list.
 */
namespace TelreLix.Domain.Model.Definition {
	using System;
	using System.Collections.Generic;
	using TelreLix.Domain.CodeModel;

	public class ParameterDefinition : AbstractCodeModelElement, IParameterDefinition {
		public virtual ITypeDefinition Type {
			get; set;
		}

		public virtual IPropertyDefinition EnclosingProperty {
			get; set;

		}
		public virtual IMethodDefinition EnclosingMethod {
			get; set;
		}

		/// <summary>
		/// Overwrites any earlier Type rather than adding to a collection.
		/// </summary>
		public void AddTypeDefinition(ITypeDefinition type) {
			Type = type;
		}

		public virtual bool IsByReference {
			get; set;
		}

		public virtual bool IsIn {
			get; set;
		}

		public virtual bool IsOut {
			get; set;
		}

		/// <summary>
		/// Unsigned 16-bit, so positions range from 0 to 65535.
		/// </summary>
		public virtual ushort Position {
			get; set;
		}

		public virtual bool IsOptional {
			get; set;
		}

		public virtual bool IsModified {
			get; set;
		}

		public virtual bool IsParameterArray {
			get; set;
		}

		public override void Accept(ICodeModelVisitor visitor) {
			visitor.Visit(this);
		}

		public override IList<MetricDetail> AllMetrics() {
			return new List<MetricDetail>();
		}

		public override MetricLayer Layer {
			get { return MetricLayer.Method; }
		}

		public bool IsRef { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool IsParamArray { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public object DefaultValue { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
	}
}
