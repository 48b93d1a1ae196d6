namespace NetflowDatabaseMaintenance
{
    
    /// <summary>
    /// Wizard navigation plus starting and cancelling the background maintenance run.
    /// </summary>
    public interface IScenesController
    {
        /// <summary>
        /// Current scene
        /// </summary>
        IMaintenanceScene CurrentScene { get; }

        /// <summary>
        /// Check weather there an active thread running
        /// </summary>
        bool DoingSomething { get; }

        /// <summary>
        /// Navigate to the previous scene
        /// </summary>
        /// <returns></returns>
        IMaintenanceScene GetPreviousScene();

        /// <summary>
        /// Navigate to the next scene
        /// </summary>
        /// <returns></returns>
        IMaintenanceScene GetNextScene();

        /// <summary>
        /// If the current scene is a maintenance scene start doing maintenance in a new thread
        /// </summary>
        /// <param name="footer"></param>
        /// <param name="header"></param>
        void PerformOperationsIfNeeded(IButtonsInterface footer, IHeaderInterface header);

        /// <summary>
        /// Triggers the worker thread to abort it's operations
        /// </summary>
        void SendMessageToAbort();

    }
}
