/*
 * Loading display contract with Cancel and CancelAll events, a cancelled-state setter, style pairs
 * and optional progress.
 */
using System;

namespace ValteMex.Netflow.Web.UI
{
    public interface ILoadingUI
    {
        event EventHandler Cancel;

        event EventHandler CancelAll;

        void SetCancelled();

        void AddStyle(string key, string value);

        void EnableProgressbar(bool enable, float percent);
    }
}
