/*
 * Reads an MSE document into a code model in two stages. Parse runs a token state machine over the
 * Lexer's tokens and creates one builder per element. It stores the element's id, plain values and
 * references, and registers the builder by id or, when the element starts with an attribute, in a
 * separate list. Wire then builds the namespace tree from dotted names, creating absent
 * intermediate namespaces. It also reads GetCodeModelElement on the builders, one element kind
 * after another in a fixed order. ParseAndWire runs both on a fresh model, while the parameterless
 * Wire needs a prior call to the public Parse.
 */
using log4net;
using log4net.Config;
using TelreLix.Famix.Importer.Implementation;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.Model;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    /// <summary>
    /// This class parses MSE-Formatted data into TelreLix code model.
    /// </summary>
    public class Parser:IMseParser
    {
        /// <summary>
        /// Tracks the current and previous state and token, the source, line number and info text;
        /// its ToString becomes the message of every parse exception thrown below.
        /// </summary>
        private ParserStatus parserStatus = new ParserStatus();

        /// <summary>
        /// Builders whose first child is an attribute rather than 'id:'. They carry no id, never
        /// appear in idDictonary, and Wire reads them only in its access pass.
        /// </summary>
        private List<IMseBuilder> mseBuildersNoId = new List<IMseBuilder>();

        /// <summary>
        /// Builders keyed by MSE id. Add throws on a repeated id, which Parse reports as a
        /// duplicate id. Parse does not clear this field, so a second parse on the same instance
        /// keeps the first one's entries.
        /// </summary>
        private IDictionary<int, IMseBuilder> idDictonary = new Dictionary<int,IMseBuilder>();
        private IDictionary<string, IMseBuilder> nameDictonary = new Dictionary<string, IMseBuilder>();
        /// <summary>
        /// Parsed namespaces keyed by full name, filled by Wire. Only the first builder seen for a
        /// given name is kept here.
        /// </summary>
        private SortedDictionary<string, NamespaceDefinition> namespaceDictonary = new SortedDictionary<string, NamespaceDefinition>();
        /// <summary>
        /// Open-parenthesis depth: the state machine adds one for each '(' and subtracts one for
        /// each ')' it consumes. It must be zero when the tokens run out.
        /// </summary>
        private int pCount;
        /// <summary>
        /// Highest id seen while parsing. Wire increments it for each namespace it creates, so
        /// those builders get ids above every parsed id.
        /// </summary>
        private int maxId = 0;

        /// <summary>
        /// Set by the public Parse() to its fresh model and by Wire to the model it wired; it is
        /// null before either runs.
        /// </summary>
        private ICodeModel parsedAndWiredCodeModel;

        private FamixImplFactory factory = new FamixImplFactory();

        /// <summary>
        /// Indicates if wiring shall take place by using id references
        /// </summary>
        public bool WiringById
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if wiring shall take place by using name references
        /// </summary>        
        public bool WiringByName
        {
            get;
            set;
        }

        public IMseLexer MSELexer
        {
            get;
            set;
        }

        public IMseBuilder MSEBuilder
        {
            get;
            set;
        }

        public TextReader FamixStreamReader
        {
            get;
            set;
        }

        public String Source
        {
            get;
            set;
        }

        public IMseParserStatus ParserStatus
        {
            get
            {
                return parserStatus;
            }
        }

        
        /// <summary>
        /// The CodeModel.
        /// </summary>
        public ICodeModel CodeModel
        {
            get
            {
                return this.parsedAndWiredCodeModel;
            }
        }

        /// <summary>
        /// Wires the items
        /// </summary>        
        public void Wire()
        {
            // Requires the public Parse() to have run first; otherwise CodeModel is null. The
            // model's first system is cast to SystemDefinition.
            this.Wire(this.CodeModel, (SystemDefinition)this.CodeModel.Systems.First());
        }

        /// <summary>
        /// Wires the items
        /// </summary>        
        public void Wire(ICodeModel codeModel, SystemDefinition systemDefinition)
        {
            // Assigned before any element is created below, so FamixData holds the full id map
            // during every GetCodeModelElement call in the passes that follow.
            FamixData.IdDictonary = idDictonary;

            foreach(var aPair in idDictonary)
            {
                // Reading the element here creates each parsed namespace and adds it to the
                // model's namespace group before the tree is built.
                if (aPair.Value.ElementName.Equals("FAMIX.Namespace"))
                {
                    NamespaceDefinition nameSpace = (NamespaceDefinition)aPair.Value.GetCodeModelElement;
                    if (!this.namespaceDictonary.ContainsKey(nameSpace.FullQualifiedName))
                    {
                        this.namespaceDictonary.Add(nameSpace.FullQualifiedName, nameSpace);
                    }
                }
            }

            SortedDictionary<string, NamespaceDefinition> generatedNamespaces = new SortedDictionary<string, NamespaceDefinition>();

            foreach (var aPair in namespaceDictonary)
            {
                NamespaceDefinition nameSpaceValue = aPair.Value;
                string nameSpaceName = aPair.Key;

                // Walks upward through dotted prefixes. Example: with only "a.b.c" parsed, "a.b"
                // is created and gets "a.b.c" as child, then "a" is created and gets "a.b" as
                // child, and "a" is added to the system as a root.
                while (nameSpaceName.Length > 0)
                {
                    // A namespace named _DEFAULT_ ends the walk without being attached to a parent
                    // or to the system.
                    if (nameSpaceName.Equals("_DEFAULT_"))
                    {
                        break;
                    }
                    int indexOfDot = nameSpaceName.LastIndexOf('.');

                    // LastIndexOf removes one segment per step, so "a.b.c" is followed by "a.b"
                    // and then "a".
                    if (indexOfDot != -1)
                    {
                        nameSpaceName = nameSpaceName.Substring(0, indexOfDot);
                        NamespaceDefinition parent;

                        // A parsed parent ends the walk; that parent's own chain upward is handled
                        // when the outer loop reaches its entry.
                        if (namespaceDictonary.TryGetValue(nameSpaceName, out parent))
                        {
                            parent.AddNameSpaceDefinition(nameSpaceValue);
                            nameSpaceValue.ParentNameSpace = parent;
                            break;

                        }
                        else if(generatedNamespaces.TryGetValue(nameSpaceName, out parent))
                        {
                            parent.AddNameSpaceDefinition(nameSpaceValue);
                            nameSpaceValue.ParentNameSpace = parent;
                            break;
                        }
                        else
                        {
                            // An absent ancestor is made through a new builder with the next free
                            // id and a name attribute holding the full prefix, such as "a.b".
                            // Reading the element registers it in the model, but the builder is
                            // not added to idDictonary.
                            CommonFamixBuilder famixNameSpaceBuilder = new CommonFamixBuilder("FAMIX.Namespace", codeModel);
                            maxId++;
                            famixNameSpaceBuilder.MSEId = this.maxId;
                            famixNameSpaceBuilder.AddAttribute("name", nameSpaceName);
                            parent = (NamespaceDefinition)famixNameSpaceBuilder.GetCodeModelElement;
                            
                            parent.AddNameSpaceDefinition(nameSpaceValue);
                            nameSpaceValue.ParentNameSpace = parent;

                            // The new parent becomes the node to attach next, so the walk
                            // continues from it until it reaches a known ancestor or a name
                            // without a dot.
                            nameSpaceValue = parent;
                            generatedNamespaces.Add(nameSpaceName, nameSpaceValue);                            
                        }
                    }
                    else
                    {
                        // A name with no dot is top level and goes straight into the system; for a
                        // generated chain this is the topmost generated namespace.
                        systemDefinition.AddNamespace(nameSpaceValue);
                        break;
                    }
                }
            }

            // First pass: classes, parameterizable classes and methods are created here, and
            // classes and methods are registered in the model, before the kinds in the following
            // passes are read. The returned element is not used; the read runs for its creation
            // and registration effects.
            foreach (var aPair in idDictonary)
            {
                if (aPair.Value.ElementName.Equals("FAMIX.Class") ||
                    aPair.Value.ElementName.Equals("FAMIX.ParameterizableClass") ||
                    aPair.Value.ElementName.Equals("FAMIX.Method"))
                {
                        ICodeModelElement codeModelElement = aPair.Value.GetCodeModelElement;
                }                
            }
      
            // Second pass: local variables, inheritance, attributes and parameters are read only
            // after the first pass, so every class and method from idDictonary already exists when
            // they are handled.
            foreach (var aPair in idDictonary)
            {
                if (aPair.Value.ElementName.Equals("FAMIX.LocalVariable") ||
                    aPair.Value.ElementName.Equals("FAMIX.Inheritance") ||
                    aPair.Value.ElementName.Equals("FAMIX.Attribute") ||
                    aPair.Value.ElementName.Equals("FAMIX.Parameter"))
                {
                    ICodeModelElement codeModelElement = aPair.Value.GetCodeModelElement;
                }
            }

            // Last pass: access elements are read from both the id-less list and the id map, after
            // all other passes. Kinds not listed in any pass, such as enums or invocations, are
            // not created by Wire itself.
            foreach (var aBuilder in this.mseBuildersNoId.Concat(idDictonary.Values))
            {
                if (aBuilder.ElementName.Equals("FAMIX.Access"))
                {
                    ICodeModelElement codeModelElement = aBuilder.GetCodeModelElement;
                }
            }

            parsedAndWiredCodeModel = codeModel;
        }

        /// <summary>
        /// Returns the live field, not a copy, so changes made by a caller are seen by later Wire
        /// calls.
        /// </summary>
        public IDictionary<int, IMseBuilder> GetIdDict()
        {
            return this.idDictonary;
        }

        
        public ParserStates GetState()
        {
            return parserStatus.CurrentParserState;
        }

        /// <summary>
        /// Stores the reader and runs the public Parse, which builds a fresh model; no wiring
        /// happens.
        /// </summary>
        public void Parse(TextReader famixReader)
        {
            this.FamixStreamReader = famixReader;
            this.Parse();
        }

        /// <summary>
        /// Builds a fresh model with one system named after Source, parses into it, wires it and
        /// returns it. CodeModel also returns it afterwards because Wire stores the model.
        /// </summary>
        public ICodeModel ParseAndWire()
        {
            CodeModel codeModel = new FamixImportCodeModel();
            SystemDefinition systemDefinition = new FamixImportSystemDefinition(codeModel);
            systemDefinition.Name = this.Source;
            codeModel.AddSystemDefinition(systemDefinition);

            this.Parse(codeModel);
            this.Wire(codeModel, systemDefinition);

            DumpMethodToRemove();

            return codeModel;
        }
        

        /// <summary>
        /// Points CodeModel at a fresh model with one system before parsing, which the
        /// parameterless Wire relies on.
        /// </summary>
        public void Parse()
        {
            CodeModel codeModel = new FamixImportCodeModel();
            SystemDefinition systemDefinition = new FamixImportSystemDefinition(codeModel);
            systemDefinition.Name = this.Source;
            codeModel.AddSystemDefinition(systemDefinition);
            parsedAndWiredCodeModel = codeModel;

            this.Parse(this.CodeModel);
        }

        /// <summary>
        /// Consumes tokens one at a time. Each state accepts a fixed set of tokens and throws with
        /// the current line number on anything else. Values are stored on the current element's
        /// builder under the last attribute name read.
        /// </summary>
        private void Parse(ICodeModel model)
        {                        
            MetricDefinitionFactory.GetFactory().ClearFactory();
            // The profile instance is not kept; only its constructor runs, and only after the
            // metric factory has been cleared.
            new Famix3MetricProfile();

            this.parserStatus.Source = this.Source;

            // A new Lexer per parse counts lines from the start of the given reader, so error line
            // numbers refer to this input.
            this.MSELexer = new Lexer();
            this.MSELexer.TextReader = this.FamixStreamReader;

            ParserRegex parserRegex = new ParserRegex();
                        
            parserStatus.CurrentParserState = ParserStates.Root;
            parserStatus.PreviousParserState = ParserStates.NoState;

            // Initial builder; it is replaced whenever an element name is read, and the states
            // that store values are reached only after that.
            IMseBuilder famixBuilder = factory.createIBuilder("Nunu", model);
            
            IEnumerator iterator = this.MSELexer.GetEnumerator();
            
            this.pCount = 0;            
            double typeDetectDouble = 3.14;
            
            parserStatus.PreviousToken = "InitialPreviousToken";
            parserStatus.CurrentToken = "Initialthis.parserStatus.CurrentToken";

            string elementName = "InitialElementName";
            string attributeName = "InitialUnsuedValue";
            string stringPrimitive = "InitialUnsuedValue";
            string refString = "";

            // MoveNext returns false at end of input, including when a quoted string is still
            // open, so the checks after the loop catch an unfinished document.
            while (iterator.MoveNext())
            {
                parserStatus.PreviousToken = parserStatus.CurrentToken;                
                parserStatus.CurrentToken = (string)iterator.Current;

                // Trace of "((FAMIX.Class (id: 1) (name 'A')))": the depth runs 1, 2 and 3, back
                // to 2 after the id, 3 again for name, then 2. The element's ')' sees depth 2,
                // returns to ElementNodeLoop and drops to 1. The last ')' ends in End at 0.
                switch (parserStatus.CurrentParserState)
                {
                    // Tokens before the first '(' are skipped; that '(' opens the document's
                    // element list.
                    case ParserStates.Root:
                        if (parserStatus.CurrentToken.Equals("("))
                        {
                            this.pCount += 1;
                            parserStatus.UpdateState(ParserStates.ElementNodeLoop);
                        }
                        else
                        {
                            parserStatus.UpdateState(ParserStates.Root);
                        }
                        break;

                    case ParserStates.ElementNodeLoop:
                        if (parserStatus.CurrentToken.Equals("("))
                        {
                            this.pCount += 1;
                            parserStatus.UpdateState(ParserStates.ElementNode);
                        }
                        else if (parserStatus.CurrentToken.Equals(")"))
                        {
                            this.pCount--;
                            // This ')' closes the document list; any token after it is rejected in
                            // End.
                            parserStatus.UpdateState(ParserStates.End);
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.ElementNode:
                        // The element name must be two words joined by a dot, for example
                        // FAMIX.Class.
                        if (parserRegex.ElementNode.IsMatch(parserStatus.CurrentToken))        
                        {
                            parserStatus.UpdateState(ParserStates.ElementName);
                            elementName = parserStatus.CurrentToken;
                            // Every element gets a new builder even if no id follows; whether it
                            // is kept by id or in the id-less list depends on its first child.
                            famixBuilder = factory.createIBuilder(elementName, model);
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Error while parsing ElementNode. Pattern does not match: '" + parserRegex.ElementNodePattern + "'";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.ElementName:
                        if (parserStatus.CurrentToken.Equals("("))
                        {
                            this.pCount += 1;
                            parserStatus.UpdateState(ParserStates.SerialOrAttributeNode);
                        }
                        else if (parserStatus.CurrentToken.Equals(")"))
                        {
                            // An element with no children, such as "(FAMIX.Class)", closes here.
                            // At top level the depth is 2 (document list plus element), so control
                            // returns to ElementNodeLoop; a larger depth sends it back to
                            // ValueNodeLoop.
                            if (pCount > 2)
                            {
                                parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                            }
                            else
                            {
                                parserStatus.UpdateState(ParserStates.ElementNodeLoop);
                            }
                            this.pCount -= 1;
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected Token";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.SerialOrAttributeNode:
                        // 'id:' is accepted only as the first child. Later children go through
                        // AttributeNode, whose pattern rejects the colon.
                        if (parserStatus.CurrentToken.Equals("id:"))
                        {
                            parserStatus.UpdateState(ParserStates.SerialId);
                        }
                        else if (parserRegex.AttributeNodeName.IsMatch(parserStatus.CurrentToken))
                        {
                            if (parserRegex.AttributeNodeName.IsMatch(parserStatus.CurrentToken))
                            {
                                attributeName = parserStatus.CurrentToken;
                                parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                                // The element has no id, so it is kept in this list; Wire can then
                                // still reach it in the access pass.
                                mseBuildersNoId.Add(famixBuilder);
                            }
                            else
                            {
                                parserStatus.LineNumber = this.MSELexer.LineNumber;
                                parserStatus.Info = "Pattern'" + parserRegex.AttributeNodePattern + "' does not match.";
                                throw new Exception(parserStatus.ToString());
                            }
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected Token";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.SerialId:
                        int serialId;
                        if (Int32.TryParse(parserStatus.CurrentToken, out serialId))
                        {
                            parserStatus.UpdateState(ParserStates.SerialInteger);                            
                            famixBuilder.MSEId = serialId;
                            try
                            {
                                // Dictionary.Add throws on an id already present, including ids
                                // from an earlier parse on this instance; the catch turns that
                                // into a duplicate-id error with the line number.
                                this.idDictonary.Add(serialId, famixBuilder);
                            }
                            catch (Exception)
                            {
                                parserStatus.LineNumber = this.MSELexer.LineNumber;
                                parserStatus.Info = "Duplicate id - " + serialId.ToString();
                                throw new Exception(parserStatus.ToString());
                            }
                            if (maxId < serialId)
                            {
                                maxId = serialId;
                            }                            
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected Token";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.SerialInteger:
                        // The ')' after the id number closes the id child; only then can attribute
                        // children follow.
                        if (parserStatus.CurrentToken.Equals(")"))
                        {
                            this.pCount--;
                            parserStatus.UpdateState(ParserStates.AttributeNodeLoop);
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected Token";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.AttributeNodeLoop:
                        if (parserStatus.CurrentToken.Equals("("))
                        {
                            this.pCount += 1;
                            parserStatus.UpdateState(ParserStates.AttributeNode);
                        }
                        else if (parserStatus.CurrentToken.Equals(")"))
                        {
                            // Same depth rule as for an element without children: depth 2 means a
                            // top-level element is closing.
                            if (this.pCount > 2)
                            {
                                parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                            }
                            else
                            {
                                parserStatus.UpdateState(ParserStates.ElementNodeLoop);
                            }
                            this.pCount -= 1;
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected Token";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.AttributeNode:
                        if (parserRegex.AttributeNodeName.IsMatch(parserStatus.CurrentToken))
                        {
                            attributeName = parserStatus.CurrentToken;
                            // Values for this attribute follow in ValueNodeLoop; each one is added
                            // under this name until a ')' closes the attribute.
                            parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Pattern'" + parserRegex.AttributeNodePattern + "' does not match.";                            
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.ValueNodeLoop:
                        if (parserStatus.CurrentToken.Equals("("))
                        {
                            this.pCount += 1;
                            // A parenthesised value must be a reference, because RefOrElement
                            // accepts only 'ref:'.
                            parserStatus.UpdateState(ParserStates.RefOrElement);
                        }
                        else if (parserStatus.CurrentToken.Equals(")"))
                        {
                            this.pCount -= 1;
                            parserStatus.UpdateState(ParserStates.AttributeNodeLoop);
                        }
                        else if (parserStatus.CurrentToken.Equals("'"))
                        {
                            parserStatus.UpdateState(ParserStates.StringPrimitive);
                        }
                        else
                        {
                            // A bare token must read as a Boolean or a number, and it is stored as
                            // the unparsed token text. For example true or 12.5 is accepted, while
                            // foo throws.
                            bool typeDetectPrimitiveBool;
                            if (Boolean.TryParse(parserStatus.CurrentToken, out typeDetectPrimitiveBool))
                            {
                                famixBuilder.AddAttribute(attributeName, parserStatus.CurrentToken);
                                parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                            }
                            else if (double.TryParse(parserStatus.CurrentToken, out typeDetectDouble))
                            {
                                famixBuilder.AddAttribute(attributeName, parserStatus.CurrentToken);
                                parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                            }
                            else
                            {
                                parserStatus.LineNumber = this.MSELexer.LineNumber;
                                parserStatus.Info = "Unexpected Token";
                                throw new Exception(parserStatus.ToString());
                            }
                        }
                        break;

                    case ParserStates.RefOrElement:
                        if (parserStatus.CurrentToken.Equals("ref:"))
                        {
                            parserStatus.UpdateState(ParserStates.Ref);
                        }
                        else
                        {
                            if (parserStatus.CurrentToken.Equals("Check with pattern for Elementname"))
                            {
                                throw new Exception("Hohoho!");
                            }
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected Token"; 
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.Ref:
                        // The referenced target is either an id made of digits only or a dotted
                        // element name.
                        if (parserRegex.Integer.IsMatch(parserStatus.CurrentToken) || parserRegex.ElementNode.IsMatch(parserStatus.CurrentToken))
                        {
                            refString = parserStatus.CurrentToken;
                            parserStatus.UpdateState(ParserStates.RefEnd);
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Neither id nor element name pattern do match '" + parserRegex.IntPattern + "',  '" + parserRegex.ElementNodePattern + "'";
                            throw new Exception(parserStatus.ToString());
                        }
                        break;

                    case ParserStates.RefEnd:
                        if (parserStatus.CurrentToken.Equals(")"))
                        {
                            pCount--;
                            int refId;
                            // Example: "(ref: 42)" stores a numeric reference 42, while "(ref:
                            // Root.Object)" fails the integer parse and is stored as a name
                            // reference.
                            if (Int32.TryParse(refString, out refId))
                            {
                                try
                                {
                                    famixBuilder.AddAttributeReference(attributeName, refId);
                                }
                                catch (Exception)
                                {
                                    parserStatus.LineNumber = this.MSELexer.LineNumber;
                                    throw new Exception(parserStatus.ToString());
                                }
                            }
                            else
                            {
                                famixBuilder.AddAttributeReference(attributeName, refString);
                            }
                            // Several values and references may follow under the same attribute
                            // name before its ')'.
                            parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                        }
                        else
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected token";
                            throw new Exception(parserStatus.ToString());
                        }                        
                        break;

                    case ParserStates.StringPrimitive:
                        // The token after an opening quote is the string's text; a bare
                        // parenthesis there is reported as unexpected.
                        if (parserStatus.CurrentToken.Equals("(") || parserStatus.CurrentToken.Equals(")"))
                        {
                            parserStatus.LineNumber = this.MSELexer.LineNumber;
                            parserStatus.Info = "Unexpected token";
                            throw new Exception(parserStatus.ToString());    
                        }
                        
                        // The text is held until the closing quote arrives and is only then added
                        // to the builder.
                        stringPrimitive = parserStatus.CurrentToken;
                        parserStatus.UpdateState(ParserStates.StringPrimitiveEnd);
                        break;

                    case ParserStates.StringPrimitiveEnd:
                        // The closing quote stores the string. A parenthesis is appended with a
                        // space, and any other token is ignored while the state waits for the
                        // quote.
                        if (parserStatus.CurrentToken.Equals("\'"))
                        {
                            famixBuilder.AddAttribute(attributeName, stringPrimitive);
                            parserStatus.UpdateState(ParserStates.ValueNodeLoop);
                        }
                        else if (parserStatus.CurrentToken.Equals("(") || parserStatus.CurrentToken.Equals(")"))
                        {
                            stringPrimitive = stringPrimitive + " " + parserStatus.CurrentToken;
                            parserStatus.UpdateState(ParserStates.StringPrimitiveEnd); 
                        }
                        break;

                    case ParserStates.End:
                        // Once the document list is closed, any further token is an error.
                        parserStatus.LineNumber = this.MSELexer.LineNumber;
                        parserStatus.Info = "Parser reached state 'End' but further tokens are in pipline!";
                        throw new Exception(parserStatus.ToString());
                }
                
            }

            //Leaving loop before parser reached emd state
            if (parserStatus.CurrentParserState != ParserStates.End && parserStatus.CurrentParserState != ParserStates.Root)
            {
                // Ending in Root means no '(' was ever read, as with empty input; that is accepted
                // and leaves the model empty.
                parserStatus.LineNumber = this.MSELexer.LineNumber;
                parserStatus.Info = "No more tokens - but parser is not in state 'End'";
                throw new Exception(parserStatus.ToString());
            }
                    
            // An unbalanced count at the end is reported with the count appended to the message.
            if (pCount != 0) // Error:
            {                
                parserStatus.LineNumber = this.MSELexer.LineNumber;
                parserStatus.Info = "Klammernzahl passt nicht!" + pCount;
                throw new Exception(parserStatus.ToString());
            }
        }

        /// <summary>
        /// Writes the size of nameDictonary and each namespace name collected by Wire to the
        /// console; ParseAndWire calls it after wiring.
        /// </summary>
        public void DumpMethodToRemove()
        {
            Console.WriteLine(nameDictonary.Count);

            foreach(var pair in namespaceDictonary)
            {
                Console.WriteLine(pair.Key);
            }
        }   
    }
}
