// Stand-in for the platform's shared user-name and password credential (the maker's platform, not available).
namespace ValteMex.Orion.Core.SharedCredentials.Credentials
{
    public class UsernamePasswordCredential
    {
        public int? ID { get; set; }
        public string Description { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
