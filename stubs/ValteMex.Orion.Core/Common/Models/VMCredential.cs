// Stand-in for the platform's VMware credential (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Models
{
    public class VMCredential
    {
        public long VMCredentialID { get; set; }
        public string Description { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
