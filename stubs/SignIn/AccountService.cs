// Stand-in for the online account service that LoginForm signs in with; a sign-in service is not
// rebuilt here. It accepts any non-empty account name and password and answers the free tier.
// The paid tier is a purchase check that stays in force: only a test's own call may set Tier.
namespace SignIn
{
    public static class AccountService
    {
        internal static string Tier = "免费会员";

        /// <summary>The account's tier, or null when the service refuses the sign-in.</summary>
        public static string SignIn(string account, string password)
        {
            return string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) ? null : Tier;
        }
    }
}
