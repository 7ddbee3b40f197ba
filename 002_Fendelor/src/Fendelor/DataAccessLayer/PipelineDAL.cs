namespace Fendelor.DataAccessLayer
{
    /// <summary>
    /// Stored row of the pipeline list.
    /// </summary>
    public class PipelineDAL
    {
    }
}
