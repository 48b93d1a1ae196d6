namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// Hands out the data access object that implements the asked interface.
    /// </summary>
    public interface IDALProvider
    {
        T GetDAL<T>() where T : class;
    }
}
