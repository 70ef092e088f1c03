/*
 * Declares an empty class with no fields, properties or behavior.
 */
namespace RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport
{
    public class Cluster
    {
    }
}
