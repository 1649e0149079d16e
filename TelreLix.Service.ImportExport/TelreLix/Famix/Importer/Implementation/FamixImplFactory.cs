/*
 * Returns a new CommonFamixBuilder for each element name it is given, so each parsed element gets
 * its own builder and element cache.
 */
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using TelreLix.Domain.Model;


namespace TelreLix.Famix.Importer.Implementation
{
    public class FamixImplFactory
    {
        public IMseBuilder createIBuilder(string famixName, ICodeModel model)
        {
            return new CommonFamixBuilder(famixName, model);
        }
    }
}
