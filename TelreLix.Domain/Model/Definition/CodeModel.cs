/*
 * Holds the root of an analysed code model: the list of systems, plus flat, duplicate-free groups
 * of namespaces, types and methods, and a totals object built around the model at construction.
 * The add methods fill the groups. For namespaces and methods they also point the element's Owner
 * back at this model on first insertion. SourceLanguage is worked out lazily from the systems'
 * languages and then cached, and Accept hands the model to a visitor.
 */
namespace TelreLix.Domain.Model.Definition
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    [DataContract(IsReference = true)]
    public class CodeModel : AbstractCodeModelElement, ICodeModel
    {
        private ICodeModelTotals totals;
        private IList<ISystemDefinition> systems = new List<ISystemDefinition>();
        private ICollection<INamespaceDefinition> namespaceGroup = new HashSet<INamespaceDefinition>();
        private ICollection<ITypeDefinition> typeGroup = new HashSet<ITypeDefinition>();
        private ICollection<IMethodDefinition> methodGroup = new HashSet<IMethodDefinition>();

        public CodeModel()
        {
            // The totals object is given this model at construction and is exposed unchanged
            // through Totals.
            this.totals = new CodeModelTotals(this);
        }

        [DataMember]
        public virtual string Description { get; set; }

        [DataMember]
        public virtual DateTime CreationTime { get; set; }

        [DataMember]
        public virtual IList<ISystemDefinition> Systems
        {
            get => this.systems;

            set => this.systems = value;
        }

        /// <summary>
        /// Appends with no duplicate check, to whichever list the Systems setter last installed.
        /// </summary>
        public void AddSystemDefinition(ISystemDefinition systemDefinition)
        {
            this.systems.Add(systemDefinition);
        }

        public virtual ICollection<INamespaceDefinition> NamespaceGroup => this.namespaceGroup;

        /// <summary>
        /// The Contains check means Owner is set only on the first insertion; adding the same
        /// namespace again leaves both the group and its Owner as they were.
        /// </summary>
        public virtual void AddNamespaceToNamespaceGroup(INamespaceDefinition namespaceDefinition)
        {
            if (!this.namespaceGroup.Contains(namespaceDefinition))
            {
                this.namespaceGroup.Add(namespaceDefinition);
                namespaceDefinition.Owner = this;
            }
        }

        public virtual ICollection<ITypeDefinition> TypeGroup => this.typeGroup;

        /// <summary>
        /// Unlike the namespace and method variants, this one assigns no Owner.
        /// </summary>
        public virtual void AddTypeToTypeGroup(ITypeDefinition typeDefinition)
        {
            if (!this.typeGroup.Contains(typeDefinition))
            {
                this.typeGroup.Add(typeDefinition);
            }
        }

        public virtual ICollection<IMethodDefinition> MethodGroup
        {
            get => this.methodGroup;
        }

        public virtual void AddMethodToMethodGroup(IMethodDefinition methodDefinition)
        {
            if (!this.methodGroup.Contains(methodDefinition))
            {
                this.methodGroup.Add(methodDefinition);
                methodDefinition.Owner = this;
            }
        }

        private string sourceLanguage = null;

        [DataMember]
        public virtual string SourceLanguage
        {
            get
            {
                // The result is cached, so once it is non-null, systems added later do not change
                // it until the setter replaces it. With no systems it stays null and is recomputed
                // on each read.
                if (this.sourceLanguage == null)
                {
                    // The foreach casts each entry to SystemDefinition, so every element of
                    // Systems must be of that class.
                    foreach (SystemDefinition system in this.Systems)
                    {
                        var oldVal = this.sourceLanguage;
                        this.sourceLanguage = system.Language;

                        // Example: languages A, A, B give A after the first two systems; then B
                        // differs from A, so the result becomes heterogenous and the loop stops. A
                        // null language on one system skips the comparison for the system after
                        // it.
                        if (oldVal != null && (!oldVal.Equals(this.sourceLanguage)))
                        {
                            this.sourceLanguage = "heterogenous";
                            break;
                        }
                    }
                }


                return this.sourceLanguage;
            }

            set => this.sourceLanguage = value;
        }

        [DataMember]
        public virtual int TotalComplexityOfCodeModel { get; set; }

        public override void Accept(ICodeModelVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override IList<MetricDetail> AllMetrics()
        {
            return new List<MetricDetail>();
        }

        public ICodeModelTotals Totals => this.totals;

        public override TelreLix.Domain.CodeModel.MetricLayer Layer => TelreLix.Domain.CodeModel.MetricLayer.CodeModel;
    }
}
