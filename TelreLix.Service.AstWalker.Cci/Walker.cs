/*
 * Walks a CCI code model of an assembly and fills a TelreLix code model with its system,
 * namespaces, types, methods, fields, properties and parameters, along with the dependencies
 * between them and per-method metrics. The CCI CodeTraverser calls the TraverseChildren overrides
 * as it descends. Each override records what it can and then calls the base to carry on into the
 * node's children. The type override stores emitted C# source on the type, and the method override
 * later searches that text to find the method's start and end lines. The fields
 * currentTypeDefinition, currentMethod, currentPropertyDefinition and currentNesting track where
 * the walk is, so counters and dependencies land on the enclosing method and type.
 */
using Microsoft.Cci;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci.Definition;
using System;
using System.IO;
using System.Linq;
using CSharpSourceEmitter;
using System.Text;
using TelreLix.Domain.CodeModel.Factory;

namespace TelreLix.Service.AstWalker.Cci {
	/// <summary>
	/// Every override must call the base TraverseChildren to keep descending. An override that
	/// returns without calling it, as the anonymous delegate one does, cuts that whole subtree out
	/// of the model.
	/// </summary>
	public class Walker: CodeTraverser {

        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(Walker));

        /// <summary>
        /// The method whose body is being walked. The method override sets it before walking the
        /// children and clears it afterwards. The expression, statement, block and local overrides
        /// add to it, so they are expected to run inside a method walk.
        /// </summary>
        private CciMethodDefinition currentMethod;
        /// <summary>
        /// Non-null only while a property's children are walked. The parameter override checks it
        /// and records nothing while it is set.
        /// </summary>
        private Domain.Model.IPropertyDefinition currentPropertyDefinition = null;
        /// <summary>
        /// Depth of blocks and control statements inside the current method. It is reset to zero
        /// for each method, raised by checkAndSetMaximumNesting and lowered by
        /// decreaseCurrentNesting once a nested construct is done.
        /// </summary>
        private int currentNesting;
        private TypeNameFormatter formatter = new TypeNameFormatter();
        /// <summary>
        /// The model type of the CCI type being walked. The type override saves it before walking
        /// its children and restores it after, so a nested type hands it back to its outer type.
        /// </summary>
        private TelreLix.Domain.Model.Definition.TypeDefinition currentTypeDefinition;
        /// <summary>
        /// Optional progress callbacks for types, namespaces and methods. Each use is guarded by a
        /// null check, so a null callback just silences those messages.
        /// </summary>
        private ParseTypeDefinitionInformer typeInformer;
        private ParseNamespaceDefinitionInformer namespaceInformer;
        private ParseMethodDefinitionInformer methodInformer;
        /// <summary>
        /// Chooses whether the emitted source text or a placeholder comment is stored in a type's
        /// SourceCode. Line counts are taken from the emitted text either way.
        /// </summary>
        private bool generateSource;
        private Domain.Model.ICodeModel model;
        /// <summary>
        /// The creators are built in the constructor as a chain. The type creator is given the
        /// namespace creator, and the method and field creators are given the type creator, all
        /// bound to the one system definition created there.
        /// </summary>
        private NamespaceCreator namespaceCreator;
        private TypeCreator typeCreator;
        private MethodCreator methodCreator;
        private FieldCreator fieldCreator;

        public Domain.Model.ICodeModel Model { get { return model; } }

        /// <summary>
        /// Registers a new system definition in the model with the given name, language and the
        /// current local time, then builds the creators against it. The informer null checks leave
        /// the fields at their default null, so passing null for an informer turns off those
        /// progress messages.
        /// </summary>
        public Walker( Domain.Model.ICodeModel model, 
            string systemName, 
            string language,
            ParseNamespaceDefinitionInformer namespaceInformer, 
            ParseTypeDefinitionInformer typeInformer,
            ParseMethodDefinitionInformer methodInformer,
            bool generateSource)
        {
            this.model = model;
            this.generateSource = generateSource;
            SystemDefinition newSystem = new Domain.Model.Definition.SystemDefinition( model) { Name = systemName, Language = language, CreationTime = DateTime.Now };
            model.AddSystemDefinition(newSystem);
            namespaceCreator = new NamespaceCreator(model, newSystem);
            typeCreator = new TypeCreator(model, newSystem, namespaceCreator);
            methodCreator = new MethodCreator(model, newSystem, typeCreator);
            fieldCreator = new FieldCreator( model, newSystem, typeCreator);
            if (namespaceInformer != null)
            {
                this.namespaceInformer = namespaceInformer;
            }
            if (typeInformer != null)
            {
                this.typeInformer = typeInformer;
            }
            if (methodInformer != null)
            {
                this.methodInformer = methodInformer;
            }
        }

        /// <summary>
        /// Sends a start message and an end message with the elapsed time to the namespace
        /// informer, when one is set. Between them it finds or creates the model namespace for this
        /// CCI namespace, sets IsStub to false on it and walks its children.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.INamespaceDefinition astNamespaceDefinition)
        {
            DateTime start = DateTime.Now;
            if (namespaceInformer != null)
            {
                namespaceInformer(this, astNamespaceDefinition.Name.Value + " start anlysis at " + start.ToShortTimeString() + " ...");
            }

            EnterDefinition( "Visit(INamespaceDefinition), Namespace '" + astNamespaceDefinition.Name.Value + "'");
            // The find-or-create call happens before the base traversal, so the namespace exists
            // in the model before any of its types are visited.
            TelreLix.Domain.Model.Definition.NamespaceDefinition currentNamespaceDefinition = namespaceCreator.FindOrCreateNamespace(astNamespaceDefinition);
            currentNamespaceDefinition.IsStub = false;
            base.TraverseChildren(astNamespaceDefinition);
            LeaveDefinition( "Visit(INamespaceDefinition), Namespace '" + astNamespaceDefinition.Name.Value);
            if (namespaceInformer != null)
            {
                DateTime endTime = DateTime.Now;
                namespaceInformer(this, astNamespaceDefinition.Name.Value + " finished anlysis at " + endTime.ToShortTimeString() + " Duration" + (endTime - start).ToString());
            }
        }

        /// <summary>
        /// Makes sure the model holds a field definition for each declared field, looked up from
        /// the CCI field definition. The call is made for its find-or-create effect.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IFieldDefinition fieldDefinition)
        {
            EnterDefinition( "Visit(IFieldDefinition) " + fieldDefinition.Name.Value);
             TelreLix.Domain.Model.Definition.FieldDefinition currentField = fieldCreator.FindOrCreateFieldDefinitionByInternalKey(fieldDefinition);
            base.TraverseChildren(fieldDefinition);
            LeaveDefinition( "Visit(IFieldDefinition) " + fieldDefinition.Name.Value + "visibility " + fieldDefinition.Visibility.ToString());
        }

        public override void TraverseChildren( Microsoft.Cci.ITypeDefinitionMember typeMember)
        {
            base.TraverseChildren(typeMember);
        }

        /// <summary>
        /// Records a field access as an accessed member of the enclosing method. The field is
        /// looked up through ResolvedField, the same kind of key the field definition override
        /// uses, so the reference and the declaration reach the field by one lookup. A reference
        /// met while no method is open is logged as an error and not recorded, but its children are
        /// still walked.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IFieldReference fieldReference)
        {
            EnterDefinition( "Visit(IFfieldReference) " + fieldReference.Name.Value);
            if (currentMethod != null)
            {
                TelreLix.Domain.Model.Definition.FieldDefinition fieldDefinition = fieldCreator.FindOrCreateFieldDefinitionByInternalKey(fieldReference.ResolvedField);
                currentMethod.AddAccessedMember(fieldDefinition);
            }
            else
            {
                LOGGER.Error("Visit(IFfieldReference) : No Current Method  field is " + fieldReference.ResolvedField.Name.Value + "current type " + (currentTypeDefinition != null ? currentTypeDefinition.Name : "no current type"));
            }

            base.TraverseChildren(fieldReference);
            LeaveDefinition( "Visit(IFfieldReference) " + fieldReference.Name.Value);
        }

        /// <summary>
        /// The base is not called, so nothing inside an anonymous delegate is walked. Its calls,
        /// field accesses, blocks and branches add no dependencies or metrics to the enclosing
        /// method.
        /// </summary>
        public override void TraverseChildren(IAnonymousDelegate anonymousDelegate)
        {
            LOGGER.Debug( "In Visit(IAnonymousDelegate anonymousDelegate)");
        }

        /// <summary>
        /// Opens currentMethod for one method, after resetting the nesting counter, and clears it
        /// once the children are walked. Reaching a method definition while another is open throws
        /// InvalidOperationException, so method definitions must not nest in the traversal.
        /// </summary>
        public override void TraverseChildren(IMethodDefinition astMethodDefinition)
        {
            EnterDefinition( "Visit(IMethodDefinition astMethodDefinition) " + astMethodDefinition.Name.Value + " of type " + typeCreator.GetFullQualifiedTypeName( astMethodDefinition.ContainingTypeDefinition));
            if (currentMethod != null)
            {
                throw new InvalidOperationException("currentMethod" + currentMethod.Name + " is not null");
            }
            resetCurrentNesting();
            currentMethod = methodCreator.FindOrCreateMethodDefinitionByInternalKey(astMethodDefinition);
            // Line positions come from matching this method's emitted text against the source
            // stored on its enclosing type. When that source is null or its code is empty, no
            // lines and no line-count metric are set.
            SourceCode sourceCode = currentMethod.EnclosingType.SourceCode;
            if (sourceCode != null && !string.IsNullOrEmpty(sourceCode.Code))
            {
                string sourceCodeGenerated = sourceCode.Code;
                StringBuilder stringBuilder = new StringBuilder();
                // Emits just this method as C# into a string, with the same emitter the type
                // override uses for the whole type, so its first line can be looked up in the
                // type's text.
                SourceEmitterOutputTextWriter writer = new SourceEmitterOutputTextWriter(new StringWriter(stringBuilder));
                SourceEmitter sourceEmitter = new SourceEmitter(writer);
                sourceEmitter.TraverseChildren(astMethodDefinition);
                string singleSourceCode = stringBuilder.ToString();

                // Takes the first emitted line, up to the first CRLF. If the emitted text has no
                // CRLF, or starts with one, the index is -1 or 0 and the line calculation is
                // skipped.
                int newLineIndex = singleSourceCode.IndexOf("\r\n");
                if (newLineIndex > 0)
                {
                    string firstLineInSource = singleSourceCode.Substring(0, newLineIndex);
                    // IndexOf returns the first occurrence, so the method is placed where that
                    // line first appears in the type text. A result of 0 or -1 leaves StartLine
                    // and EndLine unset.
                    int indexOfFirstLineInCompleteSource = sourceCodeGenerated.IndexOf(firstLineInSource);
                    if (indexOfFirstLineInCompleteSource > 0)
                    {
                        string subString1 = sourceCodeGenerated.Substring(0, indexOfFirstLineInCompleteSource);
                        string subString2 = sourceCodeGenerated.Substring(indexOfFirstLineInCompleteSource);

                        // beware: AstMethodDefinition.token does not return a value for methods implemented in this source code, because it lacks the underlying pdb file with the needed information
                        currentMethod.StartLine = NumberOfLines(subString1);

                        int locInSingleSource = NumberOfLines(singleSourceCode);
                        currentMethod.EndLine = currentMethod.StartLine + locInSingleSource - 2;
                        // The metric stores the raw NumberOfLines result, which is 4 in that
                        // example, not EndLine - StartLine + 1.
                        currentMethod.SetMetricValue( TelreLixDefinitions.METHOD_LINES_OF_CODE, locInSingleSource);
                    }
                }
            }
            // The children are walked while currentMethod is set, which is what lets the body,
            // parameter, block, statement and expression overrides attach their data to this
            // method.
            base.TraverseChildren(astMethodDefinition);
            currentMethod = null;
            LeaveDefinition( "Visit(IMethodDefinition astMethodDefinition) : " + astMethodDefinition.Name.Value);
        }
  

        private int CalculateGeneratedMethodLength( string methodAndRest)
        {
            return 1;
        }

        /// <summary>
        /// Records each call as a MethodDependency from currentMethod to the model method for the
        /// resolved callee. The method creator finds or creates that method, so a call to a method
        /// not yet walked still gets a target. A call met with no open method is logged and
        /// skipped, but its children are still walked.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IMethodCall methodCall)
        {
            EnterDefinition( "TraverseChildren(IMethodCall) : " + methodCall.MethodToCall.ResolvedMethod.Name.Value);
            if (currentMethod != null)
            {
                // The lookup goes through ResolvedMethod, the same kind of key the method override
                // uses, so a call and the callee's definition reach the model method by one
                // lookup.
                MethodDefinition calledMethod = methodCreator.FindOrCreateMethodDefinitionByInternalKey(methodCall.MethodToCall.ResolvedMethod);
                Domain.Model.IMethodDependency dependency = new MethodDependency { CalledMethod = calledMethod, CallingMethod = currentMethod };
                currentMethod.AddMethodDependencyAndTypeDependency( dependency);
            }
            else
            {
                LOGGER.Error( "TraverseChildren(IMethodCall), '" + methodCall + " without calling method!");
            }
            base.TraverseChildren(methodCall);
            LeaveDefinition( "TraverseChildren(IMethodCall) : " + methodCall.MethodToCall.ResolvedMethod.Name.Value);
        }

        /// <summary>
        /// Adds a model parameter to the current method. It copies the name, the by-reference, in,
        /// out, optional, modified and params flags, the position (the CCI Index) and a model type
        /// found or created from the CCI type. Parameters met while a property is open are ignored.
        /// Outside both a property and a method, an InvalidOperationException is thrown. The base
        /// is not called, so a parameter's own children are not walked.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IParameterDefinition parameterDefinition)
        {
            EnterDefinition( "Visit(IParameterDefinition) : " + parameterDefinition.Name.Value);
            if (currentPropertyDefinition == null)
            {
                if (currentMethod == null)
                {
                    throw new InvalidOperationException( "current method is null while visiting parameter '" + parameterDefinition.Name + "'");
                }

                    ParameterDefinition parameter = new ParameterDefinition()
                    {
                        Name = parameterDefinition.Name.Value,
                        Type = typeCreator.FindOrCreateTypeByInternalKey(parameterDefinition.Type),
                        IsByReference = parameterDefinition.IsByReference,
                        IsIn = parameterDefinition.IsIn,
                        IsOut = parameterDefinition.IsOut,
                        Position = parameterDefinition.Index,
                        IsOptional = parameterDefinition.IsOptional,
                        IsModified = parameterDefinition.IsModified,
                        IsParameterArray = parameterDefinition.IsParameterArray
                    };
                    // Adding through this call also records the parameter's type as a dependency
                    // of the method, going by the method's name.
                    currentMethod.AddParameterDefinitionWithTypeDependency( parameter);
            }
            LeaveDefinition( "Visit(IParameterDefinition) : " + parameterDefinition.Name.Value);
        }

        /// <summary>
        /// Each block adds one to NumberOfBlocks and raises the nesting depth for its contents, and
        /// the depth is lowered again after them. The counter lives on currentMethod, so blocks are
        /// expected inside a method walk.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IBlockStatement blockStatement)
        {
            EnterDefinition( "Visit(IBlockStatement) : " + ( blockStatement).ToString());
            currentMethod.NumberOfBlocks++;
            checkAndSetMaximumNesting();
            base.TraverseChildren(blockStatement);
            decreaseCurrentNesting();
            LeaveDefinition( "Visit(IBlockStatement) : " + ( blockStatement).ToString());
        }

        /// <summary>
        /// Walks the local's children first, then adds a local variable definition built by the
        /// method creator to the current method, together with a type dependency.
        /// </summary>
        public override void TraverseChildren( ILocalDefinition localDefinition)
        {
            EnterDefinition( "Visit(ILocalDefinition) : " + localDefinition);
            base.TraverseChildren(localDefinition);
            currentMethod.AddLocalVariablesDefinitionWithTypeDependency( methodCreator.CreateLocalVariableDefinition(localDefinition));

            LeaveDefinition( "Visit(ILocalDefinition), " + localDefinition);
        }

        /// <summary>
        /// When the expression's definition is a CCI parameter, it is mapped by name to the current
        /// method's model parameter and recorded as accessed. LINQ First throws
        /// InvalidOperationException if no parameter with that name was added, so this relies on
        /// the parameter override having already run for this method's parameters.
        /// </summary>
        public override void TraverseChildren( IAddressableExpression addressableExpression)
        {
            EnterDefinition( "Visit(IAddressableExpression) : " + addressableExpression);
            IParameterDefinition parameter = addressableExpression.Definition as IParameterDefinition;
            if (parameter != null)
            {
                // bodyparameter only the local parameters and not the cci parameters are stored in the model

                Domain.Model.IParameterDefinition accessedParameter = currentMethod.Parameters.First( p => p.Name == parameter.Name.Value);
                currentMethod.AddAccessedParameter( accessedParameter);
            }
            else
            {

                IArrayIndexer arrayIndexer = addressableExpression.Definition as IArrayIndexer;
                if (arrayIndexer != null)
                {

                }
            }
            base.TraverseChildren(addressableExpression);
            LeaveDefinition( "Visit(IAddressableExpression) : " + addressableExpression);
        }


        /// <summary>
        /// Uses the same name lookup as the addressable expression override, for parameters that
        /// are the target of an assignment.
        /// </summary>
        public override void TraverseChildren( ITargetExpression targetExpression)
        {
            EnterDefinition( "Visit(ITargetExpression) : " + targetExpression);

            IParameterDefinition parameter = targetExpression.Definition as IParameterDefinition;
            if (parameter != null)
            {
                // bodyparameter only the local parameters and not the cci parameters are stored in the model
                Domain.Model.IParameterDefinition accessedParameter = currentMethod.Parameters.First( p => p.Name == parameter.Name.Value);
                currentMethod.AddAccessedParameter( accessedParameter);
                LOGGER.Debug( "TraverseChildren(ITargetExpression targetExpression), '" + parameter.Name + "' beenden");
            }
            else
            {

                IArrayIndexer arrayIndexer = targetExpression.Definition as IArrayIndexer;
                if (arrayIndexer != null)
                {

                }
            }
            base.TraverseChildren(targetExpression);
            LeaveDefinition( "Visit(ITargetExpression) : " + targetExpression);
        }


        /// <summary>
        /// Uses the same name lookup again, for parameters read as bound expressions. One parameter
        /// can pass through more than one of these three overrides and be handed to
        /// AddAccessedParameter more than once.
        /// </summary>
        public override void TraverseChildren( IBoundExpression boundExpression)
        {
            EnterDefinition( "Visit(IBoundExpression) : " + boundExpression);
            IParameterDefinition parameter = boundExpression.Definition as IParameterDefinition;
            if (parameter != null)
            {
                // bodyparameter only the local parameters and not the cci parameters are stored in the model
                Domain.Model.IParameterDefinition accessedParameter = currentMethod.Parameters.First( p => p.Name == parameter.Name.Value);
                currentMethod.AddAccessedParameter( accessedParameter);
            }
            else
            {

                IArrayIndexer arrayIndexer = boundExpression.Definition as IArrayIndexer;
                if (arrayIndexer != null)
                {

                }
            }
            base.TraverseChildren(boundExpression);
            LeaveDefinition( "Visit(IBoundExpression) : " + boundExpression);
        }

        /// <summary>
        /// For each expression whose static type resolves to a named type definition, records that
        /// type as a dependency of the current method. When a type walk is open, it also records
        /// the type as accessed by the current type, in both directions. This-references and method
        /// calls are left out; the method call override records calls as method dependencies
        /// instead.
        /// </summary>
        public override void TraverseChildren( IExpression expression)
        {
            EnterDefinition( "Visit(IExpression expression), Type Interned Key" + expression.Type.ResolvedType.InternedKey.ToString());
            if (expression.Type.ResolvedType is INamedTypeDefinition && !(expression is IThisReference) && !(expression is IMethodCall))
            {
                    TelreLix.Domain.Model.Definition.TypeDefinition accessedType = typeCreator.FindOrCreateTypeByInternalKey(expression.Type.ResolvedType);
                    currentMethod.AddTypeDependency( accessedType);
                    if (currentTypeDefinition != null)
                    {
                        currentTypeDefinition.AddAccessedTypeBidirectional( accessedType);
                    }
            }

            base.TraverseChildren(expression);
            LeaveDefinition( "Visit(IExpression expression), Type Interned Key" + expression.Type.ResolvedType.InternedKey.ToString());
        }

        /// <summary>
        /// Counts a statement after walking its children. The counter lives on currentMethod, so
        /// statements are expected inside a method walk.
        /// </summary>
        public override void TraverseChildren( IStatement statement)
        {
            base.TraverseChildren(statement);
            currentMethod.NumberOfStatements++;
        }

        /// <summary>
        /// Descends only when the body is an ISourceMethodBody. Any other body is left unwalked, so
        /// its statements, blocks and branches add nothing to the method.
        /// </summary>
        public override void TraverseChildren( IMethodBody methodBody)
        {
            EnterDefinition( "In Visit(IMethodBody methodBody), Method name " + currentMethod.Name);
            ISourceMethodBody sourceMethodBody = methodBody as ISourceMethodBody;
            LOGGER.ErrorFormat( "Methodbody is {0}", sourceMethodBody);
            if (sourceMethodBody != null)
            {
                base.TraverseChildren(sourceMethodBody);
            }
            else
            {
                LeaveDefinition( "In Visit(IMethodBody methodBody), Method name " + currentMethod.Name);
            }
        }

        /// <summary>
        /// Adds one to CyclomaticComplexity for each conditional expression, after walking its
        /// parts. It does not change the nesting depth.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IConditional conditional)
        {
            LOGGER.Debug( "In Visit(IConditional conditional) " + conditional.ResultIfTrue);
            base.TraverseChildren(conditional);
            currentMethod.CyclomaticComplexity++;
        }

        /// <summary>
        /// An if statement adds one decision and one nesting level. The level is removed after its
        /// branches, so the statements that follow return to the outer depth.
        /// </summary>
        public override void TraverseChildren( IConditionalStatement conditionalStatement)
        {
            LOGGER.Debug( "In Visit(IConditionalStatement conditionalStatement) " + conditionalStatement);
            checkAndSetMaximumNesting();
            currentMethod.CyclomaticComplexity++;

            base.TraverseChildren(conditionalStatement);
            decreaseCurrentNesting();
        }

        /// <summary>
        /// Undoes one checkAndSetMaximumNesting. The two calls must pair up around each nested
        /// construct, or the depth drifts for the rest of the method.
        /// </summary>
        private void decreaseCurrentNesting()
        {
            currentNesting--;
        }

        /// <summary>
        /// Called at the start of each method so that depth from one method does not carry into the
        /// next.
        /// </summary>
        private void resetCurrentNesting()
        {
            currentNesting = 0;
        }

        /// <summary>
        /// Each case adds one decision and one nesting level, and the switch statement itself adds
        /// neither. For example, a switch with three cases adds three to CyclomaticComplexity.
        /// </summary>
        public override void TraverseChildren( ISwitchCase switchCase)
        {
            LOGGER.Debug( "In Visit(ISwitchCase switchCase) " + switchCase);
            checkAndSetMaximumNesting();
            currentMethod.CyclomaticComplexity++;

            base.TraverseChildren(switchCase);
            decreaseCurrentNesting();
        }

        public override void TraverseChildren( ISwitchStatement switchStatement)
        {
            LOGGER.Debug( "In Visit(ISwitchStatement switchStatement) " + switchStatement);
            base.TraverseChildren(switchStatement);
        }

        /// <summary>
        /// Each catch clause adds one decision, plus one nesting level for its handler.
        /// </summary>
        public override void TraverseChildren( ICatchClause catchClause)
        {
            LOGGER.Debug( "In Visit(ICatchClause catchClause) " + catchClause);
            currentMethod.CyclomaticComplexity++;
            checkAndSetMaximumNesting();

            base.TraverseChildren(catchClause);
            decreaseCurrentNesting();
        }

        /// <summary>
        /// Each foreach loop adds one decision and one nesting level for its body.
        /// </summary>
        public override void TraverseChildren( IForEachStatement forEachStatement)
        {
            LOGGER.Debug( "In Visit(IForEachStatement) " + forEachStatement);

            currentMethod.CyclomaticComplexity++;
            checkAndSetMaximumNesting();

            base.TraverseChildren(forEachStatement);
            decreaseCurrentNesting();
        }

        /// <summary>
        /// Each for loop adds one decision and one nesting level, the same as foreach.
        /// </summary>
        public override void TraverseChildren( IForStatement forStatement)
        {
            LOGGER.Debug( "In Visit(IForStatement)" + forStatement);

            currentMethod.CyclomaticComplexity++;
            checkAndSetMaximumNesting();

            base.TraverseChildren(forStatement);
            decreaseCurrentNesting();
        }

        /// <summary>
        /// A continue statement adds one decision but no nesting level.
        /// </summary>
        public override void TraverseChildren( IContinueStatement continueStatement)
        {
            LOGGER.Debug( "In Visit(IContinueStatement) " + continueStatement);

            currentMethod.CyclomaticComplexity++;
            base.TraverseChildren(continueStatement);
        }

        /// <summary>
        /// A plain goto is walked without changing complexity, while a goto case statement adds
        /// one.
        /// </summary>
        public override void TraverseChildren( IGotoStatement gotoStatement)
        {
            LOGGER.Debug( "In Visit(IGotoStatement) " + gotoStatement);
            base.TraverseChildren(gotoStatement);
        }

        public override void TraverseChildren( IGotoSwitchCaseStatement gotoSwitchCaseStatement)
        {
            LOGGER.Debug( "In Visit(IGotoSwitchCaseStatement) " + gotoSwitchCaseStatement);
            currentMethod.CyclomaticComplexity++;
            base.TraverseChildren(gotoSwitchCaseStatement);
        }

        /// <summary>
        /// Each while loop adds one decision and one nesting level, like the other loops.
        /// </summary>
        public override void TraverseChildren( IWhileDoStatement whileDoStatement)
        {
            LOGGER.Debug( "In Visit(IWhileDoStatement{0}" + whileDoStatement);

            currentMethod.CyclomaticComplexity++;
            checkAndSetMaximumNesting();
            base.TraverseChildren(whileDoStatement);
            decreaseCurrentNesting();
        }

        /// <summary>
        /// Raises the depth by one and keeps the largest depth seen so far in the method's
        /// MaximumNesting. Example: if a method body block holds a while loop whose body is also a
        /// block, the depths run 1, 2, 3, and MaximumNesting becomes 3 unless a deeper path was
        /// already recorded.
        /// </summary>
        private void checkAndSetMaximumNesting()
        {
            currentNesting++;
            if (currentMethod.MaximumNesting < currentNesting)
            {
                currentMethod.MaximumNesting = currentNesting;
            }
        }

        /// <summary>
        /// This override and those following it, up to the win32 resource override, log entry and
        /// exit at debug level around the base traversal and record nothing in the model.
        /// </summary>
        public override void TraverseChildren( IAliasForType aliasForType)
        {
            LOGGER.Debug( "Visit(IAliasForType)  '" + aliasForType + "'");
            base.TraverseChildren(aliasForType);
            LOGGER.Debug( "Visit(IAliasForType) '" + aliasForType + "' beenden");
        }

        public override void TraverseChildren( IArrayTypeReference arrayTypeReference)
        {
            LOGGER.Debug( "Visit(IArrayTypeReference) : '" + arrayTypeReference + " aufrufen ...");
            base.TraverseChildren(arrayTypeReference);
            LOGGER.Debug( "Visit(IArrayTypeReference) '" + arrayTypeReference + "' beenden");
        }

        public override void TraverseChildren( IAssembly assembly)
        {
            LOGGER.Debug( "Visit(IAssembly) : '" + assembly.Name.Value + " aufrufen ...");
            base.TraverseChildren(assembly);
            LOGGER.Debug( "Visit(IAssembly) '" + assembly.Name.Value + "' beenden");
        }

        public override void TraverseChildren( IAssemblyReference assemblyReference)
        {
            LOGGER.Debug("Visit(IAssemblyReference ) : '" + assemblyReference.Name.Value + " aufrufen ...");
            base.TraverseChildren(assemblyReference);
            LOGGER.Debug( "Visit(IAssemblyReference) '" + assemblyReference.Name.Value + "' beenden");
        }

        public override void TraverseChildren( ICustomAttribute customAttribute)
        {
            LOGGER.Debug( "Visit(ICustomAttribute customAttribute) : '" + customAttribute + " aufrufen ...");
            base.TraverseChildren(customAttribute);
            LOGGER.Debug( "Visit(ICustomAttribute) " + customAttribute + "' beenden");
        }

        public override void TraverseChildren( ICustomModifier customModifier)
        {
            LOGGER.Debug( "Visit(ICustomModifier) : '" + customModifier + " aufrufen ...");
            base.TraverseChildren(customModifier);
            LOGGER.Debug( "Visit(ICustomModifier ) :" + customModifier + "' beenden");
        }

        public override void TraverseChildren( IEventDefinition eventDefinition)
        {
            LOGGER.Debug( "Visit(IEventDefinition eventDefinition) : '" + eventDefinition + " aufrufen ...");
            base.TraverseChildren(eventDefinition);
            LOGGER.Debug( "Visit(IEventDefinition eventDefinition), '" + eventDefinition + "' beenden");
        }

        public override void TraverseChildren( IFileReference fileReference)
        {
            LOGGER.Debug( "Visit(IFileReference fileReference) : '" + fileReference + " aufrufen ...");
            base.TraverseChildren(fileReference);
            LOGGER.Debug( "Visit(IFileReference), '" + fileReference + "' beenden");
        }

        public override void TraverseChildren( IFunctionPointerTypeReference functionPointerTypeReference)
        {
            LOGGER.Debug( "Visit(IFunctionPointerTypeReference) : '" + functionPointerTypeReference + " aufrufen ...");
            base.TraverseChildren(functionPointerTypeReference);
            LOGGER.Debug( "Visit(IFunctionPointerTypeReference), '" + functionPointerTypeReference + "' beenden");
        }

        public override void TraverseChildren(Microsoft.Cci.IGenericMethodInstanceReference genericMethodInstanceReference)
        {
            LOGGER.Debug("Visit(IGenericMethodInstanceReference) : '" + genericMethodInstanceReference + " aufrufen ...");
            base.TraverseChildren(genericMethodInstanceReference);
            LOGGER.Debug("Visit(IGenericMethodInstanceReference), '" + genericMethodInstanceReference + "' beenden");
        }

        public override void TraverseChildren( IGenericMethodParameter genericMethodParameter)
        {
            LOGGER.Debug( "Visit(IGenericMethodParameter) : '" + genericMethodParameter + " aufrufen ...");
            base.TraverseChildren(genericMethodParameter);
            LOGGER.Debug( "Visit(IGenericMethodParameter), '" + genericMethodParameter + "' beenden");
        }

        public override void TraverseChildren( IGenericMethodParameterReference genericMethodParameterReference)
        {
            LOGGER.Debug( "Visit(IGenericMethodParameterReference) : '" + genericMethodParameterReference + " aufrufen ...");
            base.TraverseChildren(genericMethodParameterReference);
            LOGGER.Debug( "Visit(IGenericMethodParameterReference), '" + genericMethodParameterReference + "' beenden");
        }

        public override void TraverseChildren( IGenericParameter genericParameter)
        {
            LOGGER.Debug( "Visit(IGenericParameter genericParameter) : '" + genericParameter + " aufrufen ...");
            base.TraverseChildren(genericParameter);
            LOGGER.Debug( "Visit(IGenericParameter), '" + genericParameter + "' beenden");
        }

        public override void TraverseChildren( IGenericTypeParameterReference genericTypeParameterReference)
        {
            LOGGER.Debug( "Visit(IGenericTypeParameterReference genericTypeParameterReference) : '" + genericTypeParameterReference + " aufrufen ...");
            base.TraverseChildren(genericTypeParameterReference);
            LOGGER.Debug( "Visit(IGenericTypeParameterReference), '" + genericTypeParameterReference + "' beenden");
        }

        public override void TraverseChildren( IGlobalFieldDefinition globalFieldDefinition)
        {
            LOGGER.Debug( "Visit(IGlobalFieldDefinition globalFieldDefinition) : '" + globalFieldDefinition + " aufrufen ...");
            base.TraverseChildren(globalFieldDefinition);
            LOGGER.Debug( "Visit(IGlobalFieldDefinition), '" + globalFieldDefinition + "' beenden");
        }

        public override void TraverseChildren( IGlobalMethodDefinition globalMethodDefinition)
        {
            LOGGER.Debug( "Visit(IGlobalMethodDefinition globalMethodDefinition ) : '" + globalMethodDefinition + " aufrufen ...");
            base.TraverseChildren(globalMethodDefinition);
            LOGGER.Debug( "Visit(IGlobalMethodDefinition ), '" + globalMethodDefinition + "' beenden");
        }

        public override void TraverseChildren( IManagedPointerTypeReference managedPointerTypeReference)
        {
            LOGGER.Debug( "Visit(IManagedPointerTypeReference managedPointerTypeReference) : '" + managedPointerTypeReference + " aufrufen ...");
            base.TraverseChildren(managedPointerTypeReference);
            LOGGER.Debug( "Visit(IManagedPointerTypeReference), '" + managedPointerTypeReference + "' beenden");
        }

        public override void TraverseChildren( IMarshallingInformation marshallingInformation)
        {
            LOGGER.Debug( "Visit(IMarshallingInformation) : '" + marshallingInformation + " aufrufen ...");
            base.TraverseChildren(marshallingInformation);
            LOGGER.Debug( "Visit(IMarshallingInformation), '" + marshallingInformation + "' beenden");
        }

        public override void TraverseChildren( IMetadataConstant constant)
        {
            LOGGER.Debug( "Visit(IMetadataConstant) : '" + constant + " aufrufen ...");
            base.TraverseChildren( constant);
            LOGGER.Debug( "Visit(IMetadataConstant), '" + constant + "' beenden");
        }

        public override void TraverseChildren( IMetadataCreateArray createArray)
        {
            LOGGER.Debug( "Visit(IMetadataCreateArray createArray) : '" + createArray + " aufrufen ...");
            base.TraverseChildren(createArray);
            LOGGER.Debug( "Visit(IMetadataCreateArray createArray), '" + createArray + "' beenden");
        }

        public override void TraverseChildren( IMetadataExpression expression)
        {
            LOGGER.Debug( "Visit(IMetadataExpression expression) : '" + expression + " aufrufen ...");
            base.TraverseChildren(expression);
            LOGGER.Debug( "Visit(IMetadataExpression), '" + expression + "' beenden");
        }

        public override void TraverseChildren( IMetadataNamedArgument namedArgument)
        {
            LOGGER.Debug( "Visit(IMetadataNamedArgument) : '" + namedArgument + " aufrufen ...");
            base.TraverseChildren( namedArgument);
            LOGGER.Debug( "Visit(IMetadataNamedArgument ), '" + namedArgument + "' beenden");
        }

        public override void TraverseChildren( IMetadataTypeOf typeOf)
        {
            LOGGER.Debug( "Visit(IMetadataTypeOf) : '" + typeOf + " aufrufen ...");
            base.TraverseChildren(typeOf);
            LOGGER.Debug( "Visit(IMetadataTypeOf), '" + typeOf + "' beenden");
        }

        public override void TraverseChildren( IMethodImplementation methodImplementation)
        {
            LOGGER.Debug( "Visit(IMethodImplementation) : '" + methodImplementation + " aufrufen ...");
            base.TraverseChildren(methodImplementation);
            LOGGER.Debug( "Visit(IMethodImplementation) '" + methodImplementation + "' beenden");
        }

        public override void TraverseChildren( IModifiedTypeReference modifiedTypeReference)
        {
            LOGGER.Debug( "Visit(IModifiedTypeReference modifiedTypeReference) : '" + modifiedTypeReference + " aufrufen ...");
            base.TraverseChildren(modifiedTypeReference);
            LOGGER.Debug( "Visit(IModifiedTypeReference), '" + modifiedTypeReference + "' beenden");
        }

        public override void TraverseChildren( IModule module)
        {
            LOGGER.Debug( "Visit(IModule) : '" + module + " aufrufen ...");
            base.TraverseChildren(module);
            LOGGER.Debug( "Visit(IModule), '" + module + "' beenden");
        }

        public override void TraverseChildren( IModuleReference moduleReference)
        {
            LOGGER.Debug( "Visit(IModuleReference) : '" + moduleReference + " aufrufen ...");
            base.TraverseChildren(moduleReference);
            LOGGER.Debug( "Visit(IModuleReference), '" + moduleReference + "' beenden");
        }

        public override void TraverseChildren( INamespaceAliasForType namespaceAliasForType)
        {
            LOGGER.Debug( "Visit(INamespaceAliasForType namespaceAliasForType) : '" + namespaceAliasForType + " aufrufen ...");
            base.TraverseChildren(namespaceAliasForType);
            LOGGER.Debug( "Visit(INamespaceAliasForType ), '" + namespaceAliasForType + "' beenden");
        }

        public override void TraverseChildren( INamespaceTypeDefinition namespaceTypeDefinition)
        {
            LOGGER.Debug( "Visit(INamespaceTypeDefinition) : '" + namespaceTypeDefinition + " aufrufen ...");
            base.TraverseChildren(namespaceTypeDefinition);
            LOGGER.Debug( "Visit(INamespaceTypeDefinition), '" + namespaceTypeDefinition + "' beenden");
        }

        public override void TraverseChildren( INamespaceTypeReference namespaceTypeReference)
        {
            LOGGER.Debug( "Visit(INamespaceDefinition) : '" + namespaceTypeReference + " aufrufen ...");
            base.TraverseChildren(namespaceTypeReference);
            LOGGER.Debug( "Visit(INamespaceDefinition), '" + namespaceTypeReference + "' beenden");
        }

        public override void TraverseChildren( INestedAliasForType nestedAliasForType)
        {
            LOGGER.Debug( "Visit(INestedAliasForType nestedAliasForType) : '" + nestedAliasForType + " aufrufen ...");
            base.TraverseChildren(nestedAliasForType);
            LOGGER.Debug( "Visit(INestedAliasForType ) '" + nestedAliasForType + "' beenden");
        }

        public override void TraverseChildren( INestedTypeDefinition nestedTypeDefinition)
        {
            LOGGER.Debug( "Visit(INestedTypeDefinition) : '" + nestedTypeDefinition + " aufrufen ...");
            base.TraverseChildren(nestedTypeDefinition);
            LOGGER.Debug( "Visit(INestedTypeDefinition), '" + nestedTypeDefinition + "' beenden");
        }

        public override void TraverseChildren( INestedTypeReference nestedTypeReference)
        {
            LOGGER.Debug( "Visit(INestedTypeReference) : '" + nestedTypeReference + " aufrufen ...");
            base.TraverseChildren(nestedTypeReference);
            LOGGER.Debug( "Visit(INestedTypeReference), '" + nestedTypeReference + "' beenden");
        }

        public override void TraverseChildren( INestedUnitNamespace nestedUnitNamespace)
        {
            LOGGER.Debug( "Visit(INestedUnitNamespace nestedUnitNamespace) : '" + nestedUnitNamespace.Name.Value + " aufrufen ...");
            base.TraverseChildren(nestedUnitNamespace);
            LOGGER.Debug( "Visit(INestedUnitNamespace), '" + nestedUnitNamespace.Name.Value + "' beenden");
        }

        public override void TraverseChildren( INestedUnitNamespaceReference nestedUnitNamespaceReference)
        {
            LOGGER.Debug( "Visit(INestedUnitNamespaceReference) : '" + nestedUnitNamespaceReference + " aufrufen ...");
            base.TraverseChildren(nestedUnitNamespaceReference);
            LOGGER.Debug( "Visit(INestedUnitNamespaceReference), '" + nestedUnitNamespaceReference + "' beenden");
        }

        public override void TraverseChildren( INestedUnitSetNamespace nestedUnitSetNamespace)
        {
            LOGGER.Debug( "Visit(INestedUnitSetNamespace) : '" + nestedUnitSetNamespace + " aufrufen ...");
            base.TraverseChildren(nestedUnitSetNamespace);
            LOGGER.Debug( "Visit(INestedUnitSetNamespace), '" + nestedUnitSetNamespace + "' beenden");
        }

        /// <summary>
        /// Besides logging, this writes the operation code of each visited operation to the
        /// console.
        /// </summary>
        public override void TraverseChildren( IOperation operation)
        {
            LOGGER.Debug( "Visit(IOperation) : '" + operation + " aufrufen ...");
            Console.WriteLine("in Visit(IOperation) " + operation.OperationCode.ToString());
            base.TraverseChildren(operation);
            LOGGER.Debug( "Visit(IOperation), '" + operation + "' beenden");
        }

        public override void TraverseChildren( IOperationExceptionInformation operationExceptionInformation)
        {
            LOGGER.Debug( "Visit(IOperationExceptionInformation) : '" + operationExceptionInformation + " aufrufen ...");
            base.TraverseChildren(operationExceptionInformation);
            LOGGER.Debug( "Visit(IOperationExceptionInformation), '" + operationExceptionInformation + "' beenden");
        }

        public override void TraverseChildren( IParameterTypeInformation parameterTypeInformation)
        {
            LOGGER.Debug( "Visit(IParameterTypeInformation) : '" + parameterTypeInformation + " aufrufen ...");
            base.TraverseChildren(parameterTypeInformation);
            LOGGER.Debug( "Visit(IParameterTypeInformation), '" + parameterTypeInformation + "' beenden");
        }

        public override void TraverseChildren( IPlatformInvokeInformation platformInvokeInformation)
        {
            LOGGER.Debug( "Visit(IPlatformInvokeInformation platformInvokeInformation) : '" + platformInvokeInformation + " aufrufen ...");
            base.TraverseChildren(platformInvokeInformation);
            LOGGER.Debug( "Visit(IPlatformInvokeInformation), '" + platformInvokeInformation + "' beenden");
        }

        public override void TraverseChildren( IPointerTypeReference pointerTypeReference)
        {
            LOGGER.Debug( "Visit(IPointerTypeReference) : '" + pointerTypeReference + " aufrufen ...");
            base.TraverseChildren(pointerTypeReference);
            LOGGER.Debug( "Visit(IPointerTypeReference), '" + pointerTypeReference + "' beenden");
        }

        public override void TraverseChildren( IResourceReference resourceReference)
        {
            LOGGER.Debug( "Visit(IResourceReference resourceReference) : '" + resourceReference + " aufrufen ...");
            base.TraverseChildren(resourceReference);
            LOGGER.Debug( "Visit(IResourceReference resourceReference), '" + resourceReference + "' beenden");
        }

        public override void TraverseChildren( IRootUnitNamespace rootUnitNamespace)
        {
            LOGGER.Debug( "Visit(IRootUnitNamespace rootUnitNamespace) : '" + rootUnitNamespace + " aufrufen ...");
            base.TraverseChildren(rootUnitNamespace);
            LOGGER.Debug( "Visit(IRootUnitNamespace), '" + rootUnitNamespace + "' beenden");
        }

        public override void TraverseChildren( IRootUnitNamespaceReference rootUnitNamespaceReference)
        {
            LOGGER.Debug( "Visit(IRootUnitNamespaceReference) : '" + rootUnitNamespaceReference + " aufrufen ...");
            base.TraverseChildren(rootUnitNamespaceReference);
            LOGGER.Debug( "Visit(IRootUnitNamespaceReference), '" + rootUnitNamespaceReference + "' beenden");
        }

        public override void TraverseChildren( IRootUnitSetNamespace rootUnitSetNamespace)
        {
            LOGGER.Debug( "Visit(IRootUnitSetNamespace) : '" + rootUnitSetNamespace + " aufrufen ...");
            base.TraverseChildren(rootUnitSetNamespace);
            LOGGER.Debug( "Visit(IRootUnitSetNamespace), '" + rootUnitSetNamespace + "' beenden");
        }

        public override void TraverseChildren( ISecurityAttribute securityAttribute)
        {
            LOGGER.Debug( "Visit(ISecurityAttribute) : '" + securityAttribute + " aufrufen ...");
            base.TraverseChildren(securityAttribute);
            LOGGER.Debug( "Visit(ISecurityAttribute), '" + securityAttribute + "' beenden");
        }

        public override void TraverseChildren( IUnitNamespaceReference unitNamespaceReference)
        {
            LOGGER.Debug( "Visit(IUnitNamespaceReference) : '" + unitNamespaceReference + " aufrufen ...");
            base.TraverseChildren(unitNamespaceReference);
            LOGGER.Debug( "Visit(IUnitNamespaceReference ), '" + unitNamespaceReference + "' beenden");
        }

        public override void TraverseChildren( IUnitReference unitReference)
        {
            LOGGER.Debug( "Visit(IUnitReference unitReference) : '" + unitReference + " aufrufen ...");
            base.TraverseChildren(unitReference);
            LOGGER.Debug( "Visit(IUnitReference ), '" + unitReference + "' beenden");
        }

        public override void TraverseChildren( IUnitSetNamespace unitSetNamespace)
        {
            LOGGER.Debug( "Visit(IUnitSetNamespace ) : '" + unitSetNamespace + " aufrufen ...");
            base.TraverseChildren( unitSetNamespace);
            LOGGER.Debug( "Visit(IUnitSetNamespace), '" + unitSetNamespace + "' beenden");
        }

        public override void TraverseChildren( IWin32Resource win32Resource)
        {
            LOGGER.Debug( "Visit(IWin32Resource win32Resource) : '" + win32Resource + " aufrufen ...");
            base.TraverseChildren(win32Resource);
            LOGGER.Debug( "Visit(IWin32Resource), '" + win32Resource + "' beenden");
        }

        public override void TraverseChildren( IReturnStatement returnStatement)
        {
            base.TraverseChildren(returnStatement);
        }

        public override void TraverseChildren( IReturnValue returnValue)
        {
            base.TraverseChildren(returnValue);
        }

        /// <summary>
        /// Creates a model property named after the CCI property and adds it to the current type,
        /// so a type walk must be open. The getter and setter are found or created with the same
        /// lookup the method override uses, then flagged as accessors and linked to the property.
        /// currentPropertyDefinition stays set while the children are walked and is cleared
        /// afterwards, so the parameter override skips any parameters met inside the property.
        /// </summary>
        public override void TraverseChildren( Microsoft.Cci.IPropertyDefinition astPropertyDefinition)
        {
            EnterDefinition ("Visit(IPropertyDefinition) : '" + astPropertyDefinition.Name.Value + " backing field , getter and setter are not handled so far!");
            {
                currentPropertyDefinition = new PropertyDefinition() { Name = astPropertyDefinition.Name.Value };
                currentTypeDefinition.AddPropertyDefinition( currentPropertyDefinition);
                if (astPropertyDefinition.Setter != null)
                {
                    MethodDefinition setter = methodCreator.FindOrCreateMethodDefinitionByInternalKey( astPropertyDefinition.Setter);
                    setter.IsPropertySetter = true;
                    currentPropertyDefinition.Setter = setter;
                }
                if (astPropertyDefinition.Getter != null)
                {
                    MethodDefinition getter = methodCreator.FindOrCreateMethodDefinitionByInternalKey( astPropertyDefinition.Getter);
                    getter.IsPropertyGetter = true;
                    currentPropertyDefinition.Getter = getter;
                }
                base.TraverseChildren(astPropertyDefinition);
                currentPropertyDefinition = null;
            }
            LeaveDefinition("Visit(IPropertyDefinition ), '" + astPropertyDefinition.Name.Value);
        }

        public override void TraverseChildren( IArrayIndexer arrayIndexer)
        {
            LOGGER.Debug( "Parsing IArrayIndexer '" + arrayIndexer.IndexedObject + "'");
            base.TraverseChildren(arrayIndexer);
        }


        /// <summary>
        /// Makes this type the current one for its members and sets IsStub to false on it. It then
        /// stores the type's emitted C# source and line count, adds its attributes, walks its
        /// children and restores the previous current type. Restoring oldTypeDef matters for nested
        /// types: without it, members that come after a nested type would attach to the nested one.
        /// </summary>
        public override void TraverseChildren(Microsoft.Cci.ITypeDefinition typeDefinition)
        {
            var start = DateTime.Now;
            if (typeInformer != null)
            {
                typeInformer(this, typeCreator.GetFullQualifiedTypeName( typeDefinition) + " start anlysis at " + start.ToShortTimeString() + " ...");
            }


            
            LOGGER.Info( "Parsing Type '" + typeCreator.GetFullQualifiedTypeName(typeDefinition) + "'");

            var oldTypeDef = currentTypeDefinition;

            currentTypeDefinition = typeCreator.FindOrCreateTypeByInternalKey( typeDefinition);
            if (currentTypeDefinition != null)
            {
                currentTypeDefinition.IsStub = false;
            }

            // The whole type is emitted as C# text. The method override later searches this text
            // to find each method's lines.
            StringBuilder stringBuilder = new StringBuilder();
            SourceEmitterOutputTextWriter writer = new SourceEmitterOutputTextWriter(new StringWriter(stringBuilder));
            SourceEmitter sourceEmitter = new SourceEmitter(writer);
            sourceEmitter.PrintTypeDefinition(typeDefinition);

            SourceCode sourceCode = new SourceCode
            {
                CodeLanguage = Language.ProgrammingLanguage,
                SourceOfCode = Source.AstVisitor
            };
            string generatedCode = stringBuilder.ToString();

            // With source generation off, the stored code is a placeholder comment, but the line
            // counts below are still taken from the emitted text.
            if (generateSource)
            {
                sourceCode.Code = generatedCode;
            }
            else
            {
                sourceCode.Code = "// Generation of code has been deactivated";
            }

            // Type lines are counted within the type's own emitted text, starting at 1. For
            // example, text with 41 line feeds gives EndLine 42 and a LOC metric of 42.
            currentTypeDefinition.StartLine = 1;

            currentTypeDefinition.EndLine = NumberOfLines(generatedCode);
            currentTypeDefinition.SetMetricValue("LOC", currentTypeDefinition.EndLine);
             
            // The source is stored before the base traversal because the method override reads
            // SourceCode from the method's enclosing type while the members are walked.
            currentTypeDefinition.SourceCode = sourceCode;

            AddCustomAttributes(typeDefinition, currentTypeDefinition);

            base.TraverseChildren(typeDefinition);

            currentTypeDefinition = oldTypeDef;

            if (typeInformer != null)
            {
                var endTime = DateTime.Now;
                typeInformer(this, typeCreator.GetFullQualifiedTypeName(typeDefinition) + " finished anlysis at " + endTime.ToShortTimeString() + " Duration" + (endTime - start));
            }
        }

        /// <summary>
        /// Adds one model attribute for each custom attribute on the type. Only the attribute's
        /// type is set on it, found or created by the type creator, and no arguments are copied.
        /// </summary>
        private void AddCustomAttributes(ITypeDefinition typeDefinition, Domain.Model.Definition.TypeDefinition currentTypeDefinition)
        {
            foreach (ICustomAttribute item in typeDefinition.Attributes)
            {
                Domain.Model.IAttribute attribute = new Domain.Model.Attribute();

                attribute.TypeDefinition = typeCreator.FindOrCreateTypeByInternalKey(item.Type);
                currentTypeDefinition.AddAttribute(attribute);
            }
        }

        /// <summary>
        /// Counts line feeds and adds one, so an empty string counts as 1 and "a", line feed, "b"
        /// counts as 2. Text that ends in a line feed counts an extra empty last line. CR
        /// characters are ignored, so each CRLF counts once.
        /// </summary>
        private static int NumberOfLines(string s)
        {
            int newLines = 0;
            foreach (char current in s)
            {
                if (current == '\n')
                {
                    newLines++;
                }
            }

            return newLines + 1;
        }

        /// <summary>
        /// Makes sure every type reference met during the walk has a model type, found or created
        /// from the reference.
        /// </summary>
        public override void TraverseChildren(Microsoft.Cci.ITypeReference typeReference)
        {
            LOGGER.Debug("Visit(ITypeReference) : '" + typeReference + " aufrufen ...");

            CciTypeDefinition typedef =  typeCreator.FindOrCreateTypeByInternalKey( typeReference);
            base.TraverseChildren(typeReference);
            LOGGER.Debug("Visit(ITypeReference), '" + typeReference + "' beenden");
        }

        public override void TraverseChildren( IGenericTypeInstanceReference genericTypeInstanceReference)
        {
            EnterDefinition( "Visit(IGenericTypeInstanceReference genericTypeInstanceReference) : " + genericTypeInstanceReference);
            base.TraverseChildren(genericTypeInstanceReference);
            LeaveDefinition( "Visit(IGenericTypeInstanceReference) : " + genericTypeInstanceReference);
        }

        public override void TraverseChildren( IGenericTypeParameter genericTypeParameter)
        {
            base.TraverseChildren(genericTypeParameter);
            base.TraverseChildren(genericTypeParameter);
        }
        #region Unused
        /// <summary>
        /// Counts the base class chain recursively for as long as a type has exactly one base
        /// class. For example, C deriving from B, which derives from a root type with no base
        /// classes, gives 1 + (1 + 0) = 2.
        /// </summary>
        private int CalculateDIT(ITypeDefinition typeDefinition)
        {
            if (typeDefinition.BaseClasses.Count() == 1)
            {
                return 1 + CalculateDIT(typeDefinition.BaseClasses.ElementAt(0).ResolvedType);
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// A thin wrapper over the type creator's find-or-create lookup for named type definitions.
        /// </summary>
        private TelreLix.Domain.Model.Definition.TypeDefinition FindOrCreateTypeDefinition(INamedTypeDefinition namedType)
        {
            return typeCreator.FindOrCreateTypeByInternalKey(namedType);
        }

        /// <summary>
        /// Sets the current type's FileName from the document of its first source location. A null
        /// or empty location list leaves FileName unchanged. The casts throw InvalidCastException
        /// if the type definition does not implement IObjectWithLocations.
        /// </summary>
        private void GetLocations(ITypeDefinition typeDefinition)
        {
            if (((IObjectWithLocations)typeDefinition).Locations == null || ((IObjectWithLocations)typeDefinition).Locations.Count() < 1)
                return;

            this.currentTypeDefinition.FileName = ((IObjectWithLocations)typeDefinition).Locations.First().Document.Name.Value;
        }

        /// <summary>
        /// Debug-level trace helpers that most overrides use to mark entering and leaving a node.
        /// They have no effect on the model.
        /// </summary>
        private void EnterDefinition( string message)
        {
            LOGGER.Debug( "Enter  --> " + message);
        }


        private void LeaveDefinition( string message)
        {
            LOGGER.Debug( "Leave  --> " + message);
        }

        private void PrintMessageInDefinition( string message)
        {
            LOGGER.Debug( "During --> " + message);
        }
    }
}
