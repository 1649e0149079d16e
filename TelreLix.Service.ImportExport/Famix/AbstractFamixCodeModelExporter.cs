/*
 * Base class for the FAMIX export visitors: it holds the output writer that subclasses write to
 * and the flag given at construction.
 */
namespace TelreLix.Service.ImportExport.Famix
{
    using System.IO;

    using TelreLix.Domain.Model.Definition;

    public abstract class AbstractFamixCodeModelExporter : AbstractCodeModelVisitor
    {
        public StreamWriter writer;

        public bool NosIntoLoc { get; private set; }
        
        public AbstractFamixCodeModelExporter(StreamWriter _writer, bool nosIntoLoc)
        {
            writer = _writer;
            NosIntoLoc = nosIntoLoc;
        }
    }
}
