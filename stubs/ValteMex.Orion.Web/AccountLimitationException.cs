// Stand-in for the platform web framework's ValteMex.Orion.Web.AccountLimitationException (the maker's
// platform, not available): the account may not see the net object asked for.
using System;

namespace ValteMex.Orion.Web
{
    public class AccountLimitationException : Exception
    {
        public AccountLimitationException(string netObjectId)
            : base(string.Format("The account may not view \"{0}\".", netObjectId))
        {
        }
    }
}
