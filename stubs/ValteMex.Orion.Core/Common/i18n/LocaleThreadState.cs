// Stand-in for the platform's thread-locale switch (the maker's platform, not available): the primary locale is the
// thread's own culture here, so the scope changes nothing and restores nothing.
using System;

namespace ValteMex.Orion.Core.Common.i18n
{
    public static class LocaleThreadState
    {
        /// <summary>Runs the scope's work in the primary locale; disposing ends the scope.</summary>
        public static IDisposable EnsurePrimaryLocale()
        {
            return new Scope();
        }

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
