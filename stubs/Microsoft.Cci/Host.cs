// Stand-in for Microsoft CCI's host, PE and PDB readers, decompiler, helpers and C# source emitter
// (CCI is served by no registry). It reads no metadata: LoadUnitFrom gives an assembly named after the
// file with an empty namespace root, so a walker runs through to an empty model.
using System;
using System.IO;

namespace Microsoft.Cci
{
    public abstract class MetadataReaderHost
    {
        public abstract IAssembly LoadUnitFrom(string location);

        /// <summary>Adds a folder to search referenced assemblies in; the stand-in resolves no references.</summary>
        public virtual void AddLibPath(string path) { }

        /// <summary>Releases the loaded files; the stand-in holds none.</summary>
        public virtual void Dispose() { }
    }

    public class PdbReader
    {
        public PdbReader(Stream pdbStream, MetadataReaderHost host) { }

        public void Dispose() { }
    }

    public static class Dummy
    {
        public static IAssembly Assembly { get; } = new MutableCodeModel.Assembly();
    }

    public static class TypeHelper
    {
        public static TypeMemberVisibility TypeVisibilityAsTypeMemberVisibility(ITypeDefinition type)
        {
            throw new NotSupportedException("The Microsoft.Cci stand-in reads no types.");
        }
    }

    public class TypeNameFormatter
    {
        public virtual string GetTypeName(ITypeReference type, NameFormattingOptions formattingOptions)
        {
            throw new NotSupportedException("The Microsoft.Cci stand-in reads no types.");
        }
    }

    internal class Name : IName
    {
        public Name(string value) { Value = value; }

        public string Value { get; }
    }
}

namespace Microsoft.Cci.PeReader
{
    public class DefaultHost : MetadataReaderHost
    {
        public override IAssembly LoadUnitFrom(string location)
        {
            if (!File.Exists(location))
            {
                return Dummy.Assembly;
            }
            return new MutableCodeModel.Assembly
            {
                Name = new Name(Path.GetFileNameWithoutExtension(location)),
                Location = location,
                NamespaceRoot = new MutableCodeModel.RootUnitNamespace()
            };
        }
    }
}

namespace Microsoft.Cci.MutableCodeModel
{
    public class Assembly : IAssembly
    {
        public IName Name { get; set; }

        public string Location { get; set; }

        public IRootUnitNamespace NamespaceRoot { get; set; }
    }

    internal class RootUnitNamespace : IRootUnitNamespace
    {
        public IName Name { get; } = new Name("");
    }
}

namespace Microsoft.Cci.ILToCodeModel
{
    public enum DecompilerOptions { None = 0 }

    public static class Decompiler
    {
        public static MutableCodeModel.Assembly GetCodeModelFromMetadataModel(MetadataReaderHost host, IAssembly assembly, PdbReader pdbReader, DecompilerOptions options)
        {
            return (MutableCodeModel.Assembly)assembly;
        }
    }
}

namespace CSharpSourceEmitter
{
    public class SourceEmitterOutputTextWriter
    {
        public SourceEmitterOutputTextWriter(TextWriter writer) { }
    }

    /// <summary>Emits no source: the stand-in reads no types or method bodies.</summary>
    public class SourceEmitter : Microsoft.Cci.CodeTraverser
    {
        public SourceEmitter(SourceEmitterOutputTextWriter sourceEmitterOutput) { }

        public virtual void PrintTypeDefinition(Microsoft.Cci.ITypeDefinition typeDefinition) { }
    }
}
