/*
 * Models one namespace of the analysed code, keeping its nested namespaces and its types in
 * duplicate-free sets and linking each added child back to it. Adding a type also raises the
 * matching per-kind counter, while NumberOfTypes and NumberOfNamespaces are read straight from the
 * set sizes. The other counters, the Total variants and the coverage figures are plain properties
 * filled from outside. AllMetrics turns a chosen subset of them into labelled strings in a fixed
 * order. Totals and metrics helpers are built around this instance in the constructor and exposed
 * through read-only properties.
 */
namespace TelreLix.Domain.Model.Definition
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using log4net;


    [DataContract(IsReference = true)]
    public class NamespaceDefinition : AbstractCodeModelElement, INamespaceDefinition
    {
        /// <summary>
        /// A single logger, named after this class, shared by every instance.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(NamespaceDefinition));

        private NamespaceTotals totals;
        private NamespaceMetrics metrics;

        /// <summary>
        /// The HashSet keeps one entry per element by its equality, so re-adding a child leaves the
        /// set unchanged.
        /// </summary>
        private ICollection<INamespaceDefinition> nestedNamespaces = new HashSet<INamespaceDefinition>();
        private ICollection<ITypeDefinition> types = new HashSet<ITypeDefinition>();
        private int numberofOperationCalls = -1;

        public NamespaceDefinition()
        {
            // Both helpers are given this namespace, and this class assigns their fields nowhere
            // else, so they stay the same objects for its lifetime.
            this.totals = new NamespaceTotals(this);
            this.metrics = new NamespaceMetrics(this);
        }

        [DataMember]
        public virtual string FullQualifiedName { get; set; }

        [DataMember]
        public virtual float LineCoverage { get; set; }

        [DataMember]
        public virtual float BranchCoverage { get; set; }

        [DataMember]
        public virtual int NumberOfClasses { get; set; }

        [DataMember]
        public virtual int TotalNumberOfClasses { get; set; }

        [DataMember]
        public virtual int NumberOfInterfaces { get; set; }

        [DataMember]
        public virtual int TotalNumberOfInterfaces { get; set; }

        [DataMember]
        public virtual int NumberOfDelegates { get; set; }

        [DataMember]
        public virtual int TotalNumberOfDelegates { get; set; }

        [DataMember]
        public virtual int NumberOfEnums { get; set; }

        [DataMember]
        public virtual int TotalNumberOfEnums { get; set; }

        [DataMember]
        public virtual int NumberOfStructs { get; set; }

        [DataMember]
        public virtual int TotalNumberOfStructs { get; set; }

        [DataMember]
        public virtual bool IsStub { get; set; }

        public virtual ISystemDefinition System { get; set; }

        public virtual INamespaceDefinition ParentNameSpace { get; set; }

        public virtual ICollection<INamespaceDefinition> NestedNamespaces
        {
            get => this.nestedNamespaces;
        }

        public virtual void AddNameSpaceDefinition(INamespaceDefinition namespaceDefinition)
        {
            // The set ignores a duplicate, but ParentNameSpace is still reassigned on every call,
            // even for a namespace already nested here.
            this.nestedNamespaces.Add(namespaceDefinition);
            namespaceDefinition.ParentNameSpace = this;
        }

        public virtual ICollection<ITypeDefinition> Types
        {
            get => this.types;
        }

        public virtual void AddTypeDefinition(ITypeDefinition typeDefinition)
        {
            // Counters and EnclosingNamespace change only on first insertion, so adding the same
            // type twice does not count it twice.
            if (!this.types.Contains(typeDefinition))
            {
                LOGGER.Info("Adding type " + typeDefinition.FullQualifiedName + "to Namespace " + this.Name);

                this.types.Add(typeDefinition);

                // Each kind feeds its own counter. Example: adding two classes and one enum gives
                // NumberOfClasses 2 and NumberOfEnums 1, while NumberOfTypes reads 3.
                switch (typeDefinition.Type)
                {
                    case TypeType.Class:
                        this.NumberOfClasses++;
                        break;

                    case TypeType.Interface:
                        this.NumberOfInterfaces++;
                        break;

                    case TypeType.Delegate:
                        this.NumberOfDelegates++;
                        break;

                    case TypeType.Enum:
                        this.NumberOfEnums++;
                        break;

                    case TypeType.Struct:
                        this.NumberOfStructs++;
                        break;

                    // A kind outside the five cases is still stored and linked to this namespace,
                    // but no per-kind counter moves, so NumberOfTypes can then exceed the sum of
                    // those counters.
                    default:
                        Console.WriteLine("nicht bekannt..!!");
                        break;
                }

                // Links the type back to this namespace, inside the first-insertion branch only.
                typeDefinition.EnclosingNamespace = this;
            }
        }

        [DataMember]
        public virtual int NumberOfStatementsInNamespace { get; set; }

        [DataMember]
        public virtual int TotalNumberOfStatementsInNamespace { get; set; }

        [DataMember]
        public virtual int ComplexityOfNamespace { get; set; }

        [DataMember]
        public virtual int TotalComplexityOfNamespace { get; set; }

        /// <summary>
        /// Derived from the Types set. The empty setter discards any assigned value, including one
        /// supplied during deserialization, so this always equals Types.Count.
        /// </summary>
        [DataMember]
        public virtual int NumberOfTypes
        {
            get => this.Types.Count;

            set { }
        }

        [DataMember]
        public virtual int TotalNumberOfTypes { get; set; }

        [DataMember]
        public virtual int NumberOfMethods { get; set; }

        [DataMember]
        public virtual int TotalNumberOfMethods { get; set; }

        /// <summary>
        /// Follows the same rule as NumberOfTypes, counting the nested namespace set instead.
        /// </summary>
        [DataMember]
        public virtual int NumberOfNamespaces
        {
            get => this.NestedNamespaces.Count;

            set { }
        }

        [DataMember]
        public virtual int TotalNumberOfNamespaces { get; set; }

        [DataMember]
        public virtual int NumberOfDirectChildren { get; set; }

        [DataMember]
        public virtual int TotalNumberOfDirectChildren { get; set; }

        [DataMember]
        public virtual int NumberOfRootClasses { get; set; }

        [DataMember]
        public virtual int TotalNumberOfRootClasses { get; set; }

        [DataMember]
        public virtual int SumOfHeightOfInheritanceOfRootClasses { get; set; }

        [DataMember]
        public virtual int TotalSumOfHeightOfInheritanceOfRootClasses { get; set; }

        /// <summary>
        /// A plain auto-property, set from outside and reported by AllMetrics as NOOC.
        /// </summary>
        [DataMember]
        public virtual int NumberofOperationCalls { get; set; }

        public override void Accept(ICodeModelVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Builds a new list on each call. The entries come in a fixed order: the full name, the
        /// direct type counts, operation calls and statements, then the Total counts, total
        /// complexity, total statements and the two coverage values. Numbers become text through
        /// ToString, so the float coverage values follow the current culture's formatting.
        /// </summary>
        public override IList<MetricDetail> AllMetrics()
        {
            IList<MetricDetail> result = new List<MetricDetail>();

            result.Add(new MetricDetail() { ShortName = "FQN", LongName = "Full qualified name", ValueAsString = this.FullQualifiedName, });

            result.Add(new MetricDetail() { ShortName = "NOT", LongName = "Number of Types", ValueAsString = this.NumberOfTypes.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOC", LongName = "Number of Classes", ValueAsString = this.NumberOfClasses.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOE", LongName = "Number of Enums", ValueAsString = this.NumberOfEnums.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOD", LongName = "Number of Delegates", ValueAsString = this.NumberOfDelegates.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOI", LongName = "Number of Interfaces", ValueAsString = this.NumberOfInterfaces.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOS", LongName = "Number of Structs", ValueAsString = this.NumberOfStructs.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOOC", LongName = "Number Of Operation Calls", ValueAsString = this.NumberofOperationCalls.ToString(), });

            result.Add(new MetricDetail() { ShortName = "NOSIN", LongName = "Number of Statements In Namespace", ValueAsString = this.NumberOfStatementsInNamespace.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOT", LongName = "Total Number of Types", ValueAsString = this.TotalNumberOfTypes.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOC", LongName = "Total Number of Classes", ValueAsString = this.TotalNumberOfClasses.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOE", LongName = "Total Number of Enums", ValueAsString = this.TotalNumberOfEnums.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOD", LongName = "Total Number of Delegates", ValueAsString = this.TotalNumberOfDelegates.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOI", LongName = "Total Number of Interfaces", ValueAsString = this.TotalNumberOfInterfaces.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOST", LongName = "Total Number of Structs", ValueAsString = this.TotalNumberOfStructs.ToString(), });


            result.Add(new MetricDetail() { ShortName = "TCON", LongName = "Total Complexity Of Namespace", ValueAsString = this.TotalComplexityOfNamespace.ToString(), });

            result.Add(new MetricDetail() { ShortName = "TNOSIN", LongName = "Total Number Of Statements In Namespace", ValueAsString = this.TotalNumberOfStatementsInNamespace.ToString(), });

            result.Add(new MetricDetail() { ShortName = "LCON", LongName = "Line Coveage Of Namespace", ValueAsString = this.LineCoverage.ToString(), });

            result.Add(new MetricDetail() { ShortName = "BCON", LongName = "Branch Coveage Of Namespace", ValueAsString = this.BranchCoverage.ToString(), });

            return result;
        }

        /// <summary>
        /// Read-only interface views of the helpers built in the constructor.
        /// </summary>
        public INamespaceTotals Totals => this.totals;

        public INamespaceMetrics Metrics => this.metrics;

        public override TelreLix.Domain.CodeModel.MetricLayer Layer => TelreLix.Domain.CodeModel.MetricLayer.Namespace;
    }
}
