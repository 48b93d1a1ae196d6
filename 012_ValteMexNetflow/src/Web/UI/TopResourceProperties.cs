using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// The stored properties of a top-N resource that its parameters read.
    /// </summary>
    public class TopResourceProperties
    {
        public const int UnsetItemCount = int.MinValue;

        public TopResourceProperties(BaseResourceControl resource)
        {
            MaxMessages = resource.GetIntProperty("MaxMessages", UnsetItemCount);
        }

        /// <summary>The item count the user chose, UnsetItemCount when none.</summary>
        public int MaxMessages { get; private set; }
    }
}
