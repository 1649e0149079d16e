/*
 * Reads a FAMIX 3 MSE model text into a code model. Regex matches find where each namespace,
 * class, parameterizable class, method and inheritance entry begins, a parenthesis count cuts out
 * the whole entry, and the static helpers pull the id, name and keyed values from it. Entries are
 * kept in dictionaries keyed by FAMIX id and then linked into a tree of system, namespaces, types
 * and methods, with a dummy namespace holding whatever has no known container. MaxFamixId is
 * shared state raised by each extraction step and later used to number namespaces created for
 * missing parents, so all extraction runs before the model is built. Visitors then add full
 * qualified names, metrics and disharmony results.
 */
using log4net;
using TelreLix.Domain.CalculatedMetrics;
using TelreLix.Domain.CodeModel.Config;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.CodeModel.Visitor;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Model;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Visitor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser
{
    public class Famix3Parser
    {
        /// <summary>
        /// Fixed en-US culture so float parsing takes '.' as the decimal separator whatever the
        /// machine's culture, e.g. "0.75" reads as 0.75.
        /// </summary>
        private static CultureInfo enUsCultureInfo = new CultureInfo("en-US");

        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(Famix3Parser));
        // please not: if we add new patters we have to define them on top --> they will be initialized from here!
        public const string namespaceDefPattern = @"\(FAMIX.Namespace(\s*\((\w|\W|\s)*?\)\s*)*?\)";

        /// <summary>
        /// Matches an id entry such as "(id: 42)". Because of \d* it also matches "(id: )", which
        /// then fails later in int.Parse.
        /// </summary>
        public const string ID_PATTERN = @"\(id:\s*\d*\s*\)";
        /// <summary>
        /// Lazy match from "(name" up to the first quote that is followed by optional whitespace
        /// and ')', e.g. "(name 'Foo')".
        /// </summary>
        public const string NAME_PATTERN = @"\(name\s*'(\w|\W|\s)*?'\s*\)";
        public const string GENRIC_VALUE_PATTERN_START = @"\(";
        /// <summary>
        /// Used as "(" + key + this suffix. The lazy body stops at the first ')', so a value is
        /// captured whole only if it has no nested parentheses.
        /// </summary>
        public const string GENRIC_VALUE_PATTERN_END = @"\s*(\w|\W|\s)*?\s*\)";
        public const string ID_PATTERN2 = @"\(id:\s*\d*\s*\)\s*";


        private string subclassPattern = @"\(subclass\s*\(ref:\s*\d*\s*\)\s*\)";
        private string superclassPattern = @"\(superclass\s*\(ref:\s*\d*\s*\)\s*\)";
        private string declaredTypePattern = @"\(declaredType\s*\(ref:\s*\d*\s*\)\s*\)";
        private string parentBehaviouralEntityPattern = @"\(parentBehaviouralEntity\s*\(ref:\s*\d*\s*\)\s*\)";
        private string senderPattern = @"\(sender\s*\(ref:\s*\d*\s*\)\s*\)";
        private string receiverPattern = @"\(receiver\s*\(ref:\s*\d*\s*\)\s*\)";
        private string variablePattern = @"\(variable\s*\(ref:\s*\d*\s*\)\s*\)";
        private string accessorPattern = @"\(accessor\s*\(ref:\s*\d*\s*\)\s*\)";



        public const string WLOC_PATTERN = @"\(WLOC\s*(\w|\W|\s)*?\s*\)";
        public const string WNOS_PATTERN = @"\(WLOC\s*(\w|\W|\s)*?\s*\)";
        public const string WNOCond_PATTERN = @"\(WLOC\s*(\w|\W|\s)*?\s*\)";
        public const string WNOCmts_PATTERN = @"\(WNOCmts\s*(\w|\W|\s)*?\s*\)";
        public const string WOC_PATTERN = @"\(WOC\s*(\w|\W|\s)*?\s*\)";
        public const string ATFD_PATTERN = @"\(ATFD\s*(\w|\W|\s)*?\s*\)";
        public const string WMC_PATTERN = @"\(WMC\s*(\w|\W|\s)*?\s*\)";
        public const string TCC_PATTERN = @"\(TCC\s*(\w|\W|\s)*?\s*\)";
        public const string CRIX_PATTERN = @"\(CRIX\s*(\w|\W|\s)*?\s*\)";
        public const string NOAM_PATTERN = @"\(NOAM\s*(\w|\W|\s)*?\s*\)";
        public const string NOPA_PATTERN = @"\(NOPA\s*(\w|\W|\s)*?\s*\)";
        public const string BUR_PATTERN = @"\(BUR\s*(\w|\W|\s)*?\s*\)";
        public const string BOvR_PATTERN = @"\(BOvR\s*(\w|\W|\s)*?\s*\)";
        public const string AMW_PATTERN = @"\(AMW\s*(\w|\W|\s)*?\s*\)";
        public const string NOM_PATTERN = @"\(NOM\s*(\w|\W|\s)*?\s*\)";
        public const string NAS_PATTERN = @"\(NAS\s*(\w|\W|\s)*?\s*\)";
        public const string PNAS_PATTERN = @"\(PNAS\s*(\w|\W|\s)*?\s*\)";
        public const string LOC_PATTERN = @"\(LOC\s*(\w|\W|\s)*?\s*\)";
        public const string NProtM_PATTERN = @"\(NProtM\s*(\w|\W|\s)*?\s*\)";

        public const string TYPE_DEFINITION_PATTERN2 = @"\(FAMIX.Class\s*(\(id:\s*\d*\s*\)\s*){1}|(\(name\s*(\w|\W|\s)*?\s*\)){1}|\)";
        /// <summary>
        /// Marks only where a class entry starts, and bracket counting finds where it ends. The
        /// trailing \s keeps it from matching longer names that begin with "(FAMIX.Class", such as
        /// "(FAMIX.ClassX".
        /// </summary>
        public const string TYPE_DEFINITION_PATTERN3 = @"\(FAMIX.Class\s";

        public const string PARAMETERIZABLE_TYPE_DEFINITION_PATTERN = @"\(FAMIX.ParameterizableClass\s";
        public const string PARAMETERIZED_TYPE_DEFINITION_PATTERN = @"\(FAMIX.ParameterizedType\s";

        public const string TYPE_INHERITANCE_PATTERN = @"\(FAMIX.Inheritance\s";

        public const string METHOD_DEFINITION_PATTERN = @"\(FAMIX.Method\s";

        /// <summary>
        /// Highest FAMIX id seen so far. Each Get*FromModel step raises it, and each synthesized
        /// parent namespace increments it. Parse does not reset it, so a reused instance continues
        /// from its earlier maximum.
        /// </summary>
        private int MaxFamixId { get; set; }

        public ICodeModel Parse(string mseModel)
        {
            // Clears the metric definition factory before a fresh Famix3MetricDefinitions is
            // created. The new instance is not kept, so only the work of its constructor matters
            // here.
            MetricDefinitionFactory.GetFactory().ClearFactory();
            new Famix3MetricDefinitions(String.Empty);

            // Order matters: parameterizable classes go into the same dictionary as classes, and
            // inheritance is resolved only after both kinds are in it, so references to either
            // kind can be found.
            var namespaceDefinitions = GetNamespaceDefinitionsFromModel(mseModel);
            var typeDefinitions = GetTypeDefinitionsFromModel(mseModel);
            GetParameterizableClassDefinitionsFromModel(mseModel, typeDefinitions);
            var methodDefinitions = GetMethodDefinitionsFromModel(mseModel);
            GetTypeInheritanceFromModel(mseModel, typeDefinitions);

            var createFullQualifiedNameVisitor = new CreateFullQualifiedNameVisitor();
            // The full qualified name visitor runs only after BuildModel has linked the namespace
            // and type tree.
            var resultModel = BuildModel(namespaceDefinitions, typeDefinitions, methodDefinitions);
            createFullQualifiedNameVisitor.Visit(resultModel);

            var calculateMetricsVisitor = new CalculateMetricsVisitor();
            calculateMetricsVisitor.Visit(resultModel);

            AbstractCodeModelVisitor transferMetricsVisitor = new TransferMetricsVisitor();
            transferMetricsVisitor.Visit(resultModel);

            // Fixed disharmony thresholds, so every parse uses the same values.
            var disharmonyRatioConfig = new DisharmonyConfig()
            {
                ClassHighThreshold = 130,
                CyclomaticComplexityPerMethodHigh = 3.0f,
                Few = 4,
                Serveral = 5,
                Many = 12,
                High = 122
            };

            ICodeModelVisitor disharmonyVisitor = new DisharmonyVisitor(disharmonyRatioConfig);
            disharmonyVisitor.Visit(resultModel);

            return resultModel;
        }

        public ICodeModel ParseFile(string fileName)
        {
            // The whole file is read into one string because each extraction step runs its regexes
            // over the complete text. Read errors propagate to the caller.
            var modelContent = File.ReadAllText(fileName);
            return Parse(modelContent);
        }

        private ICodeModel BuildModel(IDictionary<int, FamixImportNamespaceDefinition> namespaceDefinitions,
                                            IDictionary<int, FamixImportTypeDefinition> typeDefinitions,
                                            IDictionary<int, FamixImportMethodDefinition> methodDefinitions) {
            // Holds namespaces and types whose container cannot be resolved. It is removed again
            // if it ends up empty.
            var dummyNamespace = new NamespaceDefinition
            {
                Name = "DummyNamespace"
            };

            var resultModel = BuildModelFromNamespaces(namespaceDefinitions, dummyNamespace);

            // Types must be placed before methods, because FillModelWithMethods uses the Owner
            // that FillModelWithTypes sets on each type.
            FillModelWithTypes(resultModel, namespaceDefinitions, typeDefinitions, dummyNamespace);

            FillModelWithMethods(typeDefinitions, methodDefinitions);

            // remove dummy namespace

            if (dummyNamespace.NestedNamespaces.Count == 0 &&
               dummyNamespace.Types.Count == 0)
            {
                // The first system is the one BuildModelFromNamespaces created, and that is where
                // the dummy namespace was added.
                resultModel.Systems.First().Namespaces.Remove(dummyNamespace);
                resultModel.NamespaceGroup.Remove(dummyNamespace);
            }


            return resultModel;
        }

        /**
         * An MSE file can be a non comprehensive model, meaning : some namespaces can be missing
         * (case of the C# converter to FAMIX that is convering projects, not namespaces. In one project, many namespaces can
         * be found) 
         * Here we create these missing namespaces. (We are adding the dummy nspace only if data do not
         * have all environment.)
         */
        private ICodeModel BuildModelFromNamespaces(IDictionary<int, FamixImportNamespaceDefinition> namespaceDefinitions, INamespaceDefinition dummyNamespace)
        {
            // The dummy namespace is attached to the system and to the namespace group before any
            // parsed namespace.
            var resultModel = new TelreLix.Domain.Model.Definition.CodeModel();
            var mainSystem = new SystemDefinition(resultModel);
            resultModel.AddSystemDefinition(mainSystem);
            mainSystem.AddNamespace(dummyNamespace);
            resultModel.AddNamespaceToNamespaceGroup(dummyNamespace);

            // Namespaces are processed in ascending FAMIX id order, so placement and group order
            // are repeatable.
            var orderedNamespaceDefinitions = namespaceDefinitions.Values.OrderBy(n => n.FamixId);
            
            foreach (var namespaceDef in orderedNamespaceDefinitions)
            {
                namespaceDef.Owner = resultModel;
                // A name without "::" has no parent name and becomes a direct child of the system.
                if (namespaceDef.ParentNamespaceName == null) {
                    mainSystem.AddNamespace(namespaceDef);
                }
                else
                {
                    // The parent is looked up by full name among all parsed namespaces, not only
                    // earlier ones, e.g. "A::B::C" is nested under the entry named "A::B". With
                    // duplicate names, the first one found wins.
                    var parentNamespaceDef = namespaceDefinitions.Values.FirstOrDefault(n => n.Name == namespaceDef.ParentNamespaceName);
                    if (parentNamespaceDef != null)
                    {
                        parentNamespaceDef.AddNameSpaceDefinition(namespaceDef);
                    }
                    else
                    {
                        // The parent namespace is not in the model, so one is synthesized with the
                        // next id above every parsed id and hung under the dummy namespace, and
                        // the child is nested in it.
                        MaxFamixId = MaxFamixId + 1;
                        var parentName = namespaceDef.ParentNamespaceName;
                        var newParentNamespaceDef = new NamespaceDefinition
                        {
                            FullQualifiedName = parentName,
                            Name = parentName,
                            FamixId = MaxFamixId
                        };
                        dummyNamespace.AddNameSpaceDefinition(newParentNamespaceDef);
                        newParentNamespaceDef.AddNameSpaceDefinition(namespaceDef);
                        resultModel.AddNamespaceToNamespaceGroup(newParentNamespaceDef);
                    }
                }
                resultModel.AddNamespaceToNamespaceGroup(namespaceDef);
            }
            return resultModel;
        }

        /**
         * Get ID from a Famix content.
         */
        public static int GetIdFromContentString(string contentString)
        {
            // Only the first id in the string is used. Example: "(id: 42)" is stripped of its
            // outer parentheses to "id: 42" and split on ':', and " 42" is parsed to 42, since
            // int.Parse accepts the leading space.
            string idString = Regex.Match(contentString, ID_PATTERN).ToString().Trim();
            idString = idString.Substring(1, idString.Length - 2);
            idString = idString.Trim();
            // A missing number, as in "(id: )", makes int.Parse fail, and the failure is reported
            // as Famix3ParserException.
            try
            {
                return int.Parse(idString.Split(':')[1]);
            }
            catch (Exception)
            {
                throw new Famix3ParserException($"Could not extract ID from '{contentString}'");
            }
        }

        /**
         * Get name from a Famix content.
         */
        public static string GetNameFromContentString(string contentString)
        {
            try
            {
                var nameString = Regex.Match(contentString, NAME_PATTERN).ToString().Trim();
                // Example: "(name 'Foo::Bar')" loses its "(name" prefix and final ')', is trimmed
                // to "'Foo::Bar'", and then has every apostrophe removed, including any inside the
                // name. With no match, the empty string makes Substring throw, and that is
                // wrapped.
                var cleanedName = nameString.Substring("(name".Length, nameString.Length - "(name".Length - 1).Trim();
                return cleanedName.Replace("'", "");
            }
            catch (Exception e)
            {
                throw new Famix3ParserException($"Could not extract name from '{contentString}'", e);
            }
        }

        /**
         * Get a generic boolean value from definition string
         */
        public static bool GetBooleanFromContentString(string key, string definitionContent, bool defaultValue)
        {
            // The key is inserted into the pattern unescaped, so it must not contain regex
            // metacharacters. Only the first match counts, and a missing entry yields the default.
            var match = Regex.Match(definitionContent, GENRIC_VALUE_PATTERN_START + key + GENRIC_VALUE_PATTERN_END);
            if (match.Success)
            {
                var name = match.ToString().Trim();
                try
                {
                    // Example: for key "flag" and "(flag true)", Substring(5, 5) gives " true",
                    // which is trimmed to "true". bool.Parse accepts any letter case, and any
                    // other word throws, which is wrapped.
                    var cleanedValue = name.Substring(key.Length + 1, name.Length - key.Length - 2).Trim();
                    return bool.Parse(cleanedValue);
                }
                catch (Exception e)
                {
                    throw new Famix3ParserException($"Could not extract '{key}' from '{definitionContent}'", e);
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /**
         * Get a generic string value from definition string
         */
        public static string GetStringFromContentString(string key, string definitionContent, string defaultValue)
        {
            var match = Regex.Match(definitionContent, GENRIC_VALUE_PATTERN_START + key + GENRIC_VALUE_PATTERN_END);
            if (match.Success)
            {
                var name = match.ToString().Trim();
                try
                {
                    // Returns the raw text between the key and the closing parenthesis with quotes
                    // kept, e.g. "(kind 'x')" gives Substring(5, 4) = " 'x'", trimmed to "'x'".
                    return name.Substring(key.Length + 1, name.Length - key.Length - 2).Trim();
                }
                catch (Exception e)
                {
                    throw new Famix3ParserException($"Could not extract '{key}' from '{definitionContent}'", e);
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /**
         * Get a generic float value from definition string
         */
        public static float GetFloatFromContentString(string key, string definitionContent, float defaultValue)
        {
            var match = Regex.Match(definitionContent, GENRIC_VALUE_PATTERN_START + key + GENRIC_VALUE_PATTERN_END);
            if (match.Success)
            {
                var name = match.ToString().Trim();
                try
                {
                    // Example: "(WMC 12.5)" gives Substring(4, 5) = " 12.5", which is parsed as
                    // 12.5 with the en-US culture.
                    var cleanedValue = name.Substring(key.Length + 1, name.Length - key.Length - 2).Trim();
                    return float.Parse(cleanedValue, enUsCultureInfo);
                }
                catch (Exception e)
                {
                    throw new Famix3ParserException($"Could not extract name from '{definitionContent}'", e);
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /**
         * Get a generic int value from definition string
         */
        public static int GetIntFromContentString(string key, string definitionContent, int defaultValue)
        {
            // The int default is widened to float and the parsed value is truncated toward zero,
            // e.g. "(NOM 7.9)" gives 7 and "(NOM -2.5)" gives -2.
            return (int)GetFloatFromContentString(key, definitionContent, defaultValue);
        }

        private string findDefinition(string content)
        {
            // Cuts the text down to the balanced parenthesized entry it starts with.
            var endIndex = findEndOfDefinition(content);
            return content.Substring(0, endIndex);
        }

        /// <summary>
        /// Returns how many characters there are up to and including the one where opening and
        /// closing parentheses first balance, e.g. "(a (b)) (c)" gives 7. Parentheses inside quoted
        /// names count like any other. Text that does not start with '(' gives 1, and text that
        /// never balances gives its full length.
        /// </summary>
        private int findEndOfDefinition(string content)
        {
            var countOpenBr = 0;
            var countCloseBr = 0;
            var index = 0;

            foreach (var c in content)
            {
                index += 1;
                if (c == '(')
                {
                    countOpenBr += 1;
                }
                else if (c == ')')
                {
                    countCloseBr += 1;
                }
                if (countCloseBr == countOpenBr)
                {
                    break;
                }
            }
            return index;
        }

        private void FillModelWithMethods(
            IDictionary<int, FamixImportTypeDefinition> typeDefinitions,
            IDictionary<int, FamixImportMethodDefinition> methodDefinitions)
        {
            // Methods are processed in id order, so they are added to their classes and to the
            // method group in a repeatable order.
            var orderedMethodDefinitions = methodDefinitions.Values.OrderBy(n => n.FamixId);
            foreach (var methodDefinition in orderedMethodDefinitions)
            {
                if (methodDefinition.ParentTypeId != null)
                {
                    FamixImportTypeDefinition classDefinition = null;
                    var found = typeDefinitions.TryGetValue((int)methodDefinition.ParentTypeId, out classDefinition);
                    if (found)
                    {
                        classDefinition.Methods.Add(methodDefinition);
                        methodDefinition.EnclosingType = classDefinition;
                        FamixImportTypeDefinition returnType = null;
                        // A declared type that is not among the parsed types leaves ReturnType
                        // unset, and no message is written.
                        if (methodDefinition.DeclaredTypeId != null && typeDefinitions.TryGetValue((int)methodDefinition.DeclaredTypeId, out returnType))
                        {
                            methodDefinition.ReturnType = returnType;
                        }
                        // FillModelWithTypes set Owner on every type, so it has to run before
                        // this.
                        classDefinition.Owner.AddMethodToMethodGroup(methodDefinition);
                    }
                    else
                    {
                        // A method whose parent type id is unknown is skipped with a console
                        // message, not a logged warning.
                        Console.WriteLine("Famix.Class with ID {0} not found. Is referenced by method with ID {1} (name= {2}). Method is ignored!",
                            methodDefinition.ParentTypeId,
                            methodDefinition.FamixId,
                            methodDefinition.Name);
                    }
                }
                else
                {
                    Console.WriteLine("ParentType is null. Is referenced by method with ID {0} (name= {1}). Method is ignored!",
                        methodDefinition.FamixId,
                        methodDefinition.Name);
                }
            }
        }

        private IDictionary<int, FamixImportMethodDefinition> GetMethodDefinitionsFromModel(string mseModel)
        {
            IDictionary<int, FamixImportMethodDefinition> methoddefinitions = new Dictionary<int, FamixImportMethodDefinition>();
            var matches = Regex.Matches(mseModel, METHOD_DEFINITION_PATTERN);

            // Start offsets are collected first so that each entry can be sliced up to the next
            // entry's start. For example, starts 100 and 250 give Substring(100, 150), and the
            // last entry runs to the end of the text.
            int[] startPositions = new int[matches.Count];
            var index = 0;
            foreach (Match match in matches)
            {
                startPositions[index] = match.Index;
                index++;
            }

            for (int i = 0; i < matches.Count; i++)
            {
                index = startPositions[i];
                string methodString;
                if (i + 1 < matches.Count)
                {
                    var length = startPositions[i + 1] - index;
                    methodString = mseModel.Substring(index, length);
                }
                else
                {
                    methodString = mseModel.Substring(index);
                }
                // The slice may hold following entries of other kinds, and bracket counting trims
                // it to the method's own entry.
                methodString = findDefinition(methodString);
                var methodDef = new FamixImportMethodDefinition(methodString);
                if (methodDef.FamixId > MaxFamixId)
                {
                    MaxFamixId = methodDef.FamixId;
                }
                // Dictionary.Add throws on a repeated FAMIX id, which aborts the whole parse.
                methoddefinitions.Add(methodDef.FamixId, methodDef);
            }
            return methoddefinitions;
        }

        /**
         * Get all namaspace definitions found inside the mse model as string (to optimize performance, 
         * this is just the raw definition from file here).
         */
        private IDictionary<int, FamixImportNamespaceDefinition> GetNamespaceDefinitionsFromModel(string mseModel)
        {
            IDictionary<int, FamixImportNamespaceDefinition> namespaceDefinitions = new Dictionary<int, FamixImportNamespaceDefinition>();
            // Namespaces are cut out by the regex alone, with no bracket counting. Each match runs
            // from "(FAMIX.Namespace" across lazily matched parenthesized groups to a closing ')'.
            var matches = Regex.Matches(mseModel, namespaceDefPattern);
            foreach (var match in matches)
            {
                var nsDef = new FamixImportNamespaceDefinition(match.ToString());
                if (nsDef.FamixId > MaxFamixId)
                {
                    MaxFamixId = nsDef.FamixId;
                }
                // As with the other kinds, a repeated namespace id makes Add throw.
                namespaceDefinitions.Add(nsDef.FamixId, nsDef);
            }
            return namespaceDefinitions;
        }

        /**
        * Create TypeDefinition objects and put them into the resultset (can include enums, intefaces and calsses)
        * This method ONLY creates the type objects and fills their content with all type specific stuff (name, FamixId...).
        * The fullqualifiename is ot not filled here. Please use CreateFullQualifiedNameVisitor for that.
        */
        private void FillModelWithTypes(
            ICodeModel resultModel,
            IDictionary<int, FamixImportNamespaceDefinition> namespaceDefinitions,
            IDictionary<int, FamixImportTypeDefinition> typeDefinitions,
            INamespaceDefinition dummyNamespace
            )
        {
            // We are ordering the types to ensure that outer types are set a container before they are assigned to it.
            var orderedTypeDefinitions = typeDefinitions.Values.OrderBy(n => n.FamixId);
            foreach (var typeDef in orderedTypeDefinitions)
            {
                typeDef.Owner = resultModel;
                
                // A type with no container id goes into the dummy namespace.
                if (typeDef.ContainerId == null)
                {
                    dummyNamespace.AddTypeDefinition(typeDef);
                }
                else {
                    // Namespace ids are checked before type ids, so a container id is taken as a
                    // namespace whenever a namespace with that id exists.
                    if (namespaceDefinitions.ContainsKey((int)typeDef.ContainerId))
                    {
                        var namespaceDef = namespaceDefinitions[(int)typeDef.ContainerId];
                        namespaceDef.AddTypeDefinition(typeDef);
                    }
                    else if (typeDefinitions.ContainsKey((int)typeDef.ContainerId))
                    {
                        // The container is another type, so this type is registered as nested
                        // inside it.
                        typeDefinitions[(int)typeDef.ContainerId].AddNestedTypeDefinition(typeDef);
                    }
                    else
                    {
                        // found the case of non dependent types..
                        // in pharo the FAMIX link between class and container is set when container is an outerclass not a namespace.
                        // the container then point to a class defined in FAMIX, and not to a namespace defined otherwise
                        // then this case should not exist.
                        dummyNamespace.AddTypeDefinition(typeDef);
                    }
                    
                }
                
                // Every type is registered in the type group, wherever it was placed.
                resultModel.AddTypeToTypeGroup(typeDef);
            }
        }



        /**
         * Please note: the ordering in the next grid is very important to ensure that super
         * classes are already defined when they are referenced in subclasses as implementing or base class!
         */
        private void GetTypeInheritanceFromModel(string mseModel, IDictionary<int, FamixImportTypeDefinition> typesDefinitions)
        {
            var matches = Regex.Matches(mseModel, TYPE_INHERITANCE_PATTERN);
            int[] startPositions = new int[matches.Count];
            int index = 0;
            foreach (Match match in matches)
            {
                startPositions[index] = match.Index;
                index++;
            }

            for (var i = 0; i < matches.Count; i++)
            {
                index = startPositions[i];
                string inhString;
                if (i + 1 < matches.Count)
                {
                    var length = startPositions[i + 1] - index;
                    inhString = mseModel.Substring(index, length);
                }
                else
                {
                    inhString = mseModel.Substring(index);
                }
                // Same slicing and bracket trimming as for methods, applied to inheritance
                // entries.
                inhString = findDefinition(inhString);
                var inheritance = new FamixInheritance(inhString);
                // Inheritance ids also raise MaxFamixId, so synthesized namespaces cannot reuse
                // them.
                if (inheritance.FamixId > MaxFamixId)
                {
                    MaxFamixId = inheritance.FamixId;
                }

                try
                {
                    ITypeDefinition subclassDef = null;
                    // An unknown subclass or superclass id is logged and leaves that side null,
                    // and the relationship is then dropped.
                    if (typesDefinitions.ContainsKey(inheritance.Subclass))
                    {
                        subclassDef = typesDefinitions[inheritance.Subclass];
                    }
                    else
                    {
                        LOGGER.WarnFormat("unknow Famix ID {0} for subclass in inheritance definition {1}. Relationship will be ignored.",
                            inheritance.Subclass,
                            inhString);
                    }

                    ITypeDefinition superclassDef = null;
                    if (typesDefinitions.ContainsKey(inheritance.Superclass))
                    {
                        superclassDef = typesDefinitions[inheritance.Superclass];
                    }
                    else
                    {
                        LOGGER.WarnFormat("unknow Famix ID {0} for superclass in inheritance definition '{1}'. Relationship will be ignored.",
                            inheritance.Superclass,
                            inhString);
                    }

                    if (superclassDef != null && subclassDef != null)
                    {
                        // An interface super type with a non-interface subtype becomes an
                        // implementation link. Every other pair, including an interface extending
                        // an interface, becomes a base class link that also raises the super
                        // type's NumberOfChildren.
                        if (superclassDef.IsInterface && !subclassDef.IsInterface)
                        {
                            superclassDef.AddImplementingTypeBidirectional(subclassDef);
                        }
                        else
                        {
                            subclassDef.BaseClass = superclassDef;
                            superclassDef.Metrics.NumberOfChildren++;
                            superclassDef.AddDerivedType(subclassDef);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception while linking is logged together with the raw entry, and the
                    // loop moves on to the next inheritance.
                    LOGGER.Warn(string.Format("Exception while resolving inheritance. Ignoring inheritance relationship: '{0}'. Root cause: {1}", inhString, e.StackTrace), e);
                }
            }
        }

        private IDictionary<int, FamixImportTypeDefinition> GetTypeDefinitionsFromModel(string mseModel)
        {
            IDictionary<int, FamixImportTypeDefinition> typedefinitions = new Dictionary<int, FamixImportTypeDefinition>();
            
            // Matches only "(FAMIX.Class" followed by whitespace, so parameterizable classes and
            // parameterized types are not picked up here.
            var matches = Regex.Matches(mseModel, TYPE_DEFINITION_PATTERN3);
            int[] startPositions = new int[matches.Count];
            var index = 0;
            foreach (Match match in matches)
            {
                startPositions[index] = match.Index;
                index++;
            }

            for (var i = 0; i < matches.Count; i++)
            {
                index = startPositions[i];
                string typeString;
                if (i + 1 < matches.Count)
                {
                    var length = startPositions[i + 1] - index;
                    typeString = mseModel.Substring(index, length);
                }
                else
                {
                    typeString = mseModel.Substring(index);
                }
                typeString = findDefinition(typeString);
                var typeDef = new FamixImportTypeDefinition(typeString);
                if (typeDef.FamixId > MaxFamixId)
                {
                    MaxFamixId = typeDef.FamixId;
                }
                // A repeated class id makes Add throw.
                typedefinitions.Add(typeDef.FamixId, typeDef);
            }
            return typedefinitions;
        }

        private void GetParameterizableClassDefinitionsFromModel(string mseModel, IDictionary<int, FamixImportTypeDefinition> resultset)
        {

            // Parameterizable classes are added to the class dictionary passed in, so one that
            // shares an id with a class makes Add throw.
            var matches = Regex.Matches(mseModel, PARAMETERIZABLE_TYPE_DEFINITION_PATTERN);
            
            int[] startPositions = new int[matches.Count];
            var index = 0;
            foreach (Match match in matches)
            {
                startPositions[index] = match.Index;
                index++;
            }

            for (int i = 0; i < matches.Count; i++)
            {
                index = startPositions[i];

                string typeString;
                if (i + 1 < matches.Count)
                {
                    var length = startPositions[i + 1] - index;
                    typeString = mseModel.Substring(index, length);
                }
                else
                {
                    typeString = mseModel.Substring(index);
                }
                typeString = findDefinition(typeString);
                // Built with the extra true argument, and otherwise sliced and trimmed the same
                // way as classes.
                var typeDef = new FamixImportTypeDefinition(typeString, true);
                if (typeDef.FamixId > MaxFamixId)
                {
                    MaxFamixId = typeDef.FamixId;
                }
                resultset.Add(typeDef.FamixId, typeDef);
            }
        }
    }
}
