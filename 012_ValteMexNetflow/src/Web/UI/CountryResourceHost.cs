/*
 * Page host that stores a NetflowCountry and exposes it both through INetflowCountryProvider and
 * through the base NetflowObject property.
 */
using System.ComponentModel.Design;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ValteMex.Netflow.Web.UI
{
	public class CountryResourceHost : NetflowResourceHostBase, INetflowCountryProvider
    {
		private NetflowCountry _country;

		#region INetflowCountryProvider Members

		public NetflowCountry NetflowCountry
		{
			get
			{
				return _country;
			}
			set
			{
				_country = value;
			}
		}

		#endregion

		#region INetflowObjectProvider Members

		public override NetflowObject NetflowObject
		{
			get
			{
				return this.NetflowCountry;
			}
			set
			{
				// Assigning an object that is not a NetflowCountry stores null.
				this.NetflowCountry = value as NetflowCountry;
			}
		}

		#endregion
	}
}
