using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.Discovery.DataAccess
{
	/// <summary>
	/// This row maps a discovery profile to one VMware credential and the position of that
	/// credential in the profile's ordered list.
	/// </summary>
	public class DiscoveryProfileVMwareCredentialsEntry : BaseEntry
	{
		private static readonly Log log = new Log();

		/// <summary>
		/// ProfileID
		/// </summary>
		public int ProfileID { get; private set; }

		/// <summary>
		/// VMwareCredential
		/// </summary>
		public VMCredential VMwareCredential { get; private set; }

		private DiscoveryProfileVMwareCredentialsEntry()
		{
			ProfileID = 0;
			VMwareCredential = null;
		}

		/// <summary>
		/// Get all rows with the specific ProfileID
		/// </summary>
		/// <param name="profileID">Id of discovery profile</param>
		/// <returns>
		/// A collection with <see cref="DiscoveryProfileVMwareCredentialsEntry"/> objects
		/// </returns>
		[Obsolete("This method belongs to old discovery process. Don't use this method unless it's a migration of old discovery.", true)]
		public static ICollection<DiscoveryProfileVMwareCredentialsEntry> GetVMwareCredentialsByProfile(int profileID)
		{
			DataTable dataTable = ExecuteDataTable(
				"SELECT ProfileID, VMwareCredentialID " +
				"FROM DiscoveryProfileVMwareCredentials " +
				"WHERE ProfileID = @ProfileID " +
				"ORDER BY [Order] ASC",
				new[] { new SqlParameter("@ProfileID", profileID) });

			ICollection<DiscoveryProfileVMwareCredentialsEntry> list = new List<DiscoveryProfileVMwareCredentialsEntry>();

			// The query has already run at this point, but when VMware polling is unavailable its
			// result is thrown away and an empty list is returned.
			if (VimHelper.VMwarePollingAvailable == false)
			{
				log.Debug("Skipping loading of VMware Credentials as VIM is not installed");
				return list;
			}

			if (dataTable == null)
				return list;

			foreach (DataRow row in dataTable.Rows)
			{
				DiscoveryProfileVMwareCredentialsEntry entry = new DiscoveryProfileVMwareCredentialsEntry();
				entry.UpdateData(row);

				// Rows whose credential could not be resolved are dropped without any error.
				if (entry.VMwareCredential != null)
					list.Add(entry);
			}

			return list;
		}

		/// <summary>
		/// Delete all the rows with the given ProfileID
		/// </summary>
		/// <param name="profileID">Id of discovery profile</param>
		/// <returns>
		/// True - Success
		/// False - Failure
		/// </returns>
		[Obsolete("This method belongs to old discovery process. Use implementation of IDiscoveryDAL", true)]
		public static bool DeleteVMwareCredentialsByProfile(int profileID)
		{
			int rowCount = ExecuteNonQuery(
				"DELETE " +
				"FROM DiscoveryProfileVMwareCredentials " +
				"WHERE ProfileID = @ProfileID",
				new[] { new SqlParameter("@ProfileID", profileID) });

			// Returns false when the profile had no rows; that is not a database failure.
			return rowCount > 0;
		}


		/// <summary>
		/// Insert a new row in the table.
		/// All fields are required, the returned object contains the 
		/// same information.
		/// </summary>
		/// <param name="profileID">ID of discovery profile</param>
		/// <param name="order">
		/// Int value specifying priority of the row - higher number = lower priority
		/// </param>
		/// <param name="credential">VMware Credential</param>
		/// <returns>An instance of the object created, or null if the credential is null or nothing was inserted</returns>
		[Obsolete("This method belongs to old discovery process. Use implementation of IDiscoveryDAL", true)]
		public static DiscoveryProfileVMwareCredentialsEntry Insert(int profileID, int order, VMCredential credential)
		{
			if (credential == null)
				return null;

			int rowCount = ExecuteNonQuery(
				"INSERT INTO DiscoveryProfileVMwareCredentials " +
				"([ProfileID], [Order], [VMwareCredentialID]) " +
				"VALUES " +
				"(@ProfileID, @Order, @VMwareCredentialID)",
				new[] 
				{
					new SqlParameter("@ProfileID", profileID), 
					new SqlParameter("@Order", order), 
					new SqlParameter("@VMwareCredentialID", credential.VMCredentialID)
				});

			// The returned entry is built from the arguments and is not read back from the
			// database.
			if (rowCount == 0)
				return null;

			return new DiscoveryProfileVMwareCredentialsEntry
			{
				ProfileID = profileID,
				VMwareCredential = credential
			};
		}

		/// <summary>
		/// Populates the entry with data from a DataRow
		/// </summary>
		/// <param name="dbData">
		/// DataRow containing the data, the values in the row
		/// are stored in the correctly casted variables</param>
		protected override void UpdateData(DataRow dbData)
		{
			if (dbData == null)
				throw new ArgumentNullException("dbData");

			this.ProfileID = (int)dbData["ProfileID"];
			long credentialId = (long)dbData["VMwareCredentialID"];
			// VIM module version 1.0 keeps its credentials in VMwareDAL, and any other version or
			// a missing module uses the shared credential store. This is checked again for every
			// row.
			Version pollerVersion = ModulesCollector.GetModuleVersion("VIM");

			bool isPoller = pollerVersion != null 
				&& pollerVersion.Major == 1 && pollerVersion.Minor == 0;

			if (isPoller)
			{
				this.VMwareCredential = VMwareDAL.GetVMwareCredential(credentialId);
			}
			else
			{
				this.VMwareCredential = GetVMwareCredential(credentialId);
			}
		}

		/// <summary>
		/// Returns concrete instance of the <see cref="VMCredential"/>
		/// </summary>
		/// <returns><see cref="VMCredential"/> object</returns>
		public static VMCredential GetVMwareCredential(long credentialID)
		{
			int integerID;

			// Credential IDs are stored as long, but the credential store takes an int, so values
			// outside the Int32 range throw here.
			if (!int.TryParse(credentialID.ToString(), out integerID))
				throw new ArgumentOutOfRangeException("credentialID", "Argument cannot be converted to int.");

			CredentialManager mgr = new CredentialManager();

			UsernamePasswordCredential vmCred = mgr.GetCredential<UsernamePasswordCredential>("VIM", integerID);
			return new VMCredential
			{
				VMCredentialID = vmCred.ID.Value,
				Description = vmCred.Description,
				Username = vmCred.Username,
				Password = vmCred.Password
			};
		}
	}
}
