/*
 * Describes one property of a type through its getter and setter method definitions, which also
 * decide HasGetter and HasSetter. It also keeps a set of parameters whose types are passed on to
 * the enclosing type as accessed types.
 */
namespace TelreLix.Domain.Model.Definition
{
    using System.Collections.Generic;


    public class PropertyDefinition : AbstractCodeModelElement, IPropertyDefinition
    {
        /// <summary>
        /// True exactly when a setter method is attached; passing null to AddSetMethodDefinition
        /// makes it false again.
        /// </summary>
        public bool HasSetter
        {
            get => this.Setter != null;
        }

        public bool HasGetter
        {
            get => this.Getter != null;
        }

        public IMethodDefinition Getter { get; set; }

        public IMethodDefinition Setter { get; set; }

        /// <summary>
        /// Overwrites any earlier getter; the same holds for the setter below.
        /// </summary>
        public void AddGetMethodDefinition(IMethodDefinition methodDefinition)
        {
            this.Getter = methodDefinition;
        }

        public void AddSetMethodDefinition(IMethodDefinition methodDefinition)
        {
            this.Setter = methodDefinition;
        }

        public ITypeDefinition EnclosingType { get; set; }

        private ICollection<IParameterDefinition> parameters = new HashSet<IParameterDefinition>();

        public virtual ICollection<IParameterDefinition> Parameters => this.parameters;

        /// <summary>
        /// EnclosingType must be set first, because the call dereferences it. Each parameter is
        /// linked back to this property, and its type is handed to the enclosing type's
        /// AddAccessedTypeBidirectional, even when the set already held that parameter.
        /// </summary>
        public virtual void AddParameterDefinitionWithTypeDependency(IParameterDefinition parameterDefinition)
        {
            this.parameters.Add(parameterDefinition);
            parameterDefinition.EnclosingProperty = this;
            this.EnclosingType.AddAccessedTypeBidirectional(parameterDefinition.Type);
        }

        public override void Accept(ICodeModelVisitor visitor)
        {
        }

        public override IList<MetricDetail> AllMetrics()
        {
            return new List<MetricDetail>();
        }

        public override TelreLix.Domain.CodeModel.MetricLayer Layer => TelreLix.Domain.CodeModel.MetricLayer.Property;
    }
}
