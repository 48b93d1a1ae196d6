/*
 * Receives maintenance progress as initial text, numeric updates with text, and appended lines.
 */
namespace NetflowDatabaseMaintenance
{
    public interface IOutputProgressInterface
    {
        void InitializeProgress(string text);
        void UpdateProgress(int progress, string text);

        void AppendProgress(string text);
    }
}
