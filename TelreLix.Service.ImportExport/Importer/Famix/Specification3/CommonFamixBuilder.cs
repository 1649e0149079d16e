/*
 * Turns one parsed MSE element into a code model element on demand. The parser creates one builder
 * per element and fills in its id and attributes, but nothing is built until GetCodeModelElement
 * is read. That read copies the id and element name into the builder's famixData, then picks a
 * FamixElementHandler call by exact element name. For namespaces, classes and methods it also
 * registers the result in the model's matching group. The result is cached, so later reads return
 * the same instance. File anchors, unknown names and the kinds handled only for their effects
 * (inheritance, access, invocation) return null and leave the cache empty.
 */
using log4net;
using log4net.Config;
using TelreLix.Service.ImportExport.Famix.Importer.Famix;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3;
using TelreLix.Domain.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    public class CommonFamixBuilder : FamixDataDelegate, IMseBuilder
    {

        /// <summary>
        /// Null here means either that nothing has been read yet or that the element kind yields
        /// null, and in both cases the next read dispatches again.
        /// </summary>
        private ICodeModelElement codeModelElement; // For Singleton, but not all

        private string name;
        /// <summary>
        /// Built in the constructor over this builder's famixData, which GetCodeModelElement
        /// updates with the id and element name before each handler call.
        /// </summary>
        FamixElementHandler famixElementHandler;

        /// <summary>
        /// Receives namespaces, classes and methods as they are created; the other kinds are not
        /// added to any group by this class.
        /// </summary>
        private ICodeModel model;

        public CommonFamixBuilder(string name, ICodeModel model)
        {
            this.name = name;
            this.model = model;
            this.famixElementHandler = new FamixElementHandler(this.famixData);
        }
        public string ElementName
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Set by the parser from the element's 'id:' entry, or from the next free id for
        /// namespaces that Wire creates; it is copied into famixData on every read of
        /// GetCodeModelElement.
        /// </summary>
        public int MSEId
        {
            get;
            set;
        }
        public ICodeModelElement Parent
        {
            get;
            set;
        }


        public ICodeModelElement GetCodeModelElement{
            get
            {
                // Refreshed on every read, so an id assigned after construction still reaches the
                // handler.
                this.famixData.MSEId = this.MSEId;
                this.famixData.ElementName = this.ElementName;
                try
                {
                    // Only the first successful creation runs the branches below; once the cache
                    // is filled, each read returns the cached element.
                    if (this.codeModelElement == null)
                    {
                        // File anchors produce no element and never fill the cache.
                        if (ElementName.Equals("FAMIX.FileAnchor"))
                        {                            
                            return null;
                        }

                        if (ElementName.Equals("FAMIX.Namespace"))
                        {
                            this.codeModelElement = famixElementHandler.CreateNamespace();
                            // Registration happens on the first read only, because cached reads
                            // skip this block, so a namespace is not added to the group twice
                            // through this builder.
                            model.AddNamespaceToNamespaceGroup(this.codeModelElement as INamespaceDefinition);                            
                            return this.codeModelElement;
                        }
    
                        if (ElementName.Equals("FAMIX.Class"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixClass();                            
                            model.AddTypeToTypeGroup(this.codeModelElement as ITypeDefinition);
                            return this.codeModelElement;
                        }

                        if (ElementName.Equals("FAMIX.Method"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixMethod();                            
                            model.AddMethodToMethodGroup(this.codeModelElement as IMethodDefinition);

                            return this.codeModelElement;
                        }

                        // Packages are created and cached but are not registered in any model
                        // group here.
                        if (ElementName.Equals("FAMIX.Package"))
                        {
                            this.codeModelElement = famixElementHandler.CreatePackageDefinition();
                            return this.codeModelElement;
                        }

                        // Inheritance is not cached, so every read of this property calls
                        // HandleInheritance again; Wire reads it once, in its second pass.
                        if (ElementName.Equals("FAMIX.Inheritance"))
                        {
                            this.famixElementHandler.HandleInheritance();
                            return null;
                        }

                        if (ElementName.Equals("FAMIX.Attribute"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixAttribute();
                            return this.codeModelElement;
                        }

                        // Primitive types are built as classes but, unlike FAMIX.Class, are not
                        // added to the model's type group.
                        if (ElementName.Equals("FAMIX.PrimitiveType"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixClass();                            
                            return this.codeModelElement;
                        }

                        if (ElementName.Equals("FAMIX.Access"))
                        {
                            this.famixElementHandler.HandleFamixAccess();
                            return null;
                        }

                        // A generic type parameter is built as a class flagged with
                        // IsGenericTypeParameter and is not registered in the type group.
                        if (ElementName.Equals("FAMIX.ParameterType"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixClass();                            
                            (this.codeModelElement as ITypeDefinition).IsGenericTypeParameter = true;
                            return this.codeModelElement;
                        }

                        if (ElementName.Equals("FAMIX.LocalVariable"))
                        {
                            this.codeModelElement = famixElementHandler.CreateLocalVariable();
                            return this.codeModelElement;
                        }

                        if (ElementName.Equals("FAMIX.Parameter"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixParameter();
                            return this.codeModelElement;
                        }

                        // Parameterizable classes are classes with IsGeneric set; Wire forces
                        // their creation together with plain classes.
                        if (ElementName.Equals("FAMIX.ParameterizableClass"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixClass();
                            (this.codeModelElement as ITypeDefinition).IsGeneric = true;
                            return this.codeModelElement;
                        }

                        // Like access and inheritance, invocation returns null and is handled
                        // again on every read.
                        if (ElementName.Equals("FAMIX.Invocation"))
                        {
                            this.famixElementHandler.HandleFamixInvocation();
                            return null;
                        }

                        if (ElementName.Equals("FAMIX.Enum"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixEnum();                            
                            return this.codeModelElement;
                        }

                        if (ElementName.Equals("FAMIX.EnumValue"))
                        {
                            this.codeModelElement = famixElementHandler.CreateFamixEnumValue();                            
                            return this.codeModelElement;
                        }

                        if (ElementName.Equals("FAMIX.ParameterizedType"))
                        {
                            this.codeModelElement = famixElementHandler.CreateParametrizableType();
                            return this.codeModelElement;
                        }

                        // No branch matched: the name and this builder's ToString dump go to the
                        // console, null is returned and the cache stays empty, so each later read
                        // reports the element again.
                        Console.WriteLine("CommonFamixBuilder: Unsupported ElementName: " + this.ElementName);
                        Console.WriteLine("CommonFamixBuilder: Unsupported ElementName: This is me:\n" + this.ToString());                        

                        return null;
                    }
                    else
                    {
                        return this.codeModelElement;
                    }
                }
                catch (Exception exception)
                {
                    // The element's dump is written before the stack trace, so the console shows
                    // which parsed element failed.
                    Console.WriteLine("Unknown Exception: " + this.ToString());
                    Console.WriteLine(exception.StackTrace.ToString());
                    Console.WriteLine("Inner:");
                    if (exception.InnerException != null)
                    {
                        Console.WriteLine(exception.InnerException.ToString());
                    }
                    // The bare throw rethrows the caught exception with its stack trace intact
                    // after the console dump.
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds a multi-line dump with the element name, the id and every attribute with its
        /// value nodes, prefixed by the base ToString (the runtime type name unless a base class
        /// overrides it) and a colon; the unsupported-name and exception paths print it.
        /// </summary>
        public override String ToString()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine();
            text.Append("ElementNode: ");
            text.AppendLine(this.name);

            text.Append("  id");
            text.Append(" - ");
            text.Append(this.MSEId);
            text.AppendLine();

            text.AppendLine("Attributes: ");
            // Each attribute name maps to its list of value nodes; the nodes are appended one
            // after another with no separator.
            foreach (KeyValuePair<string, List<ValueNode>> entry in this.famixData.Attributes)
            {
                text.Append("  ");
                text.Append(entry.Key);
                text.Append(" - ");

                foreach (var aValueNode in entry.Value)
                {
                    text.Append(aValueNode);
                }
            }

            text.Append("  Parent: ");

            return base.ToString() + ": " + text.ToString();
        }

        
        /// <summary>
        /// Example: with MSEId 7 and name FAMIX.Class, passing "name" gives: Error in
        /// 'CommonFamixBuilder(7)'. Element FAMIX.Class does not provide attribute: 'name' for
        /// parsed item: 'FAMIX.Class, id 7'. GetType gives the runtime type, so a subclass would
        /// show its own name.
        /// </summary>
        private String BuildMissingAttributeString(String attrName)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append("Error in '"); msg.Append(this.GetType().Name); msg.Append("(");
            msg.Append(this.MSEId);
            msg.Append(")"); msg.Append("'.");

            msg.Append(" Element ");
            msg.Append(this.name);
            msg.Append(" does not provide attribute: '");
            msg.Append(attrName);
            msg.Append("'");

            msg.Append(" for parsed item: '");
            msg.Append(this.name);
            msg.Append(", id ");
            msg.Append(this.MSEId);
            msg.Append("'.");

            return msg.ToString();
        }
    }


}
