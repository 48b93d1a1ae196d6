/*
 * Lets other code change the text shown in a banner header.
 */
namespace NetflowDatabaseMaintenance
{
    public interface IHeaderInterface
    {
        void SetBannerText(string text);
    }
}
