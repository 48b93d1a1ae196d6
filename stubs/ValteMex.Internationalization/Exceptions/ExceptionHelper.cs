// Stand-in for the maker's localized-exception helper (the maker's internationalization library, not available):
// the exceptions here carry no resource key, so the message is the exception's own.
using System;

namespace ValteMex.Internationalization.Exceptions
{
    public static class ExceptionHelper
    {
        /// <summary>The exception's message; its type name when it has none.</summary>
        public static string GetLocalizedOrDefaultMessage(Exception exception)
        {
            return string.IsNullOrEmpty(exception.Message) ? exception.GetType().Name : exception.Message;
        }
    }
}
