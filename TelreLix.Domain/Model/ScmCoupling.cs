/*
 * Records a coupling to another type with a degree and an average revision count, all set once
 * through the constructor and read-only to callers.
 */
namespace TelreLix.Domain.Model
{
    public class ScmCoupling
    {
        public ScmCoupling(ITypeDefinition coupledTypeDefinition, int degree, int averageRevisions)
        {
            Degree = degree;
            AverageRevisions = averageRevisions;
            CoupledTypeDefinition = coupledTypeDefinition;
        }

        public int Degree { get; private set; }
        public int AverageRevisions { get; private set; }
        public ITypeDefinition CoupledTypeDefinition { get; private set; }
    }
}
