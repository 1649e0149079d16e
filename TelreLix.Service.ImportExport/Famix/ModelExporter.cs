/*
 * Writes a code model to a FAMIX file in either the version 2 or the version 3 format. Both export
 * methods first reset the global id generator and walk the model to assign FAMIX ids. They then
 * open the output file, build the matching visitor around the writer, and let the model accept
 * that visitor. The writer is closed in ExportCodeModel whether or not the visit succeeds.
 */
namespace TelreLix.Service.ImportExport.Famix
{
    using System.IO;

    using TelreLix.Domain.Model;
    using TelreLix.Service.ImportExport.Famix.Exporter.Utility;
    using TelreLix.Service.ImportExport.Famix.Specification2.Export;
    using TelreLix.Service.ImportExport.Famix.Specification3.Export;

    using Path = System.IO.Path;

    public class ModelExporter
    {
        /// <summary>
        /// The code model to export into FAMIX format
        /// </summary>
        private ICodeModel codeModel;

        /// <summary>
        /// Name of FAMIX output file
        /// </summary>
        private string fileName;

        private FamixIdWalker idWalker;
        
        public ModelExporter(string name, ICodeModel model)
        {
            fileName = name;
            codeModel = model;
            idWalker = new FamixIdWalker();
        }

        public void ExportCodeModelToFamix2(bool NosIntoLoc)
        {
            CreateFamixIds();

            // File.CreateText creates the file, or overwrites it if it already exists.
            StreamWriter writer = File.CreateText(fileName);
            Famix2CodeModelVisitor visitor = new Famix2CodeModelVisitor(writer, NosIntoLoc);

            ExportCodeModel(writer, visitor);
        }

        public void ExportCodeModelToFamix3(bool NosIntoLoc, bool createFamixPackages)
        {
            CreateFamixIds();

            StreamWriter writer = File.CreateText(fileName);
            // The version 3 visitor also gets the directory that holds the output file.
            var extractDirectory = Path.GetDirectoryName(fileName);
            AbstractFamixCodeModelExporter visitor = new Famix3CodeModelVisitor(writer, NosIntoLoc, createFamixPackages, extractDirectory);

            ExportCodeModel(writer, visitor);
        }

        /// <summary>
        /// The reset has to come before the walk, so that ids for this export start again rather
        /// than carrying on from an earlier run; both must finish before any visitor writes, since
        /// the visitors write those ids out.
        /// </summary>
        private void CreateFamixIds()
        {
            FamixIdGenerator.Reset();
            idWalker.Visit(codeModel);
        }

        /// <summary>
        /// The finally block closes the writer even when Accept throws, so a failed export still
        /// releases the file, although it may be left partly written.
        /// </summary>
        private void ExportCodeModel(StreamWriter writer, AbstractFamixCodeModelExporter visitor)
        {
            try
            {
                codeModel.Accept(visitor);
            }
            finally
            {
                writer.Close();
            }
        }
    }
}
