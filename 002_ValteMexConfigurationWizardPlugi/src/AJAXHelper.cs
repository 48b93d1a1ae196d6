/*
 * Wires ASP.NET AJAX support into an installed website. It merges configuration fragments from an
 * embedded XML resource into the site's web.config and adds an ignore rule for scriptresource.axd
 * to the URL rewrite file. ConfigureAJAX derives both file paths from the host and calls the two
 * updaters in turn, and each updater first checks whether its change is already present so a
 * repeated run adds nothing twice.
 */
using ValteMex.ConfigurationWizard.Common;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;

namespace ValteMex.ConfigurationWizard.Plugin.NetFlow
{
	public class AJAXHelper
	{
		public const string IGNORE_AXD = "ignore-prefix /scriptresource.axd";
		/// <summary>
		/// web.config is placed under the website folder with an explicit backslash, but
		/// URLRewrite.conf is appended directly to ApplicationPath, so that path must already end
		/// in a separator.
		/// </summary>
		public static void ConfigureAJAX(IOrionConfigHost host)
		{
			UpdateWebConfig(string.Format("{0}\\web.config", host.Info.Website.Folder));
			UpdateURLRewrite(string.Format("{0}URLRewrite.conf", host.Info.ApplicationPath));
		}
		public static void UpdateWebConfig(string path)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(path);
			XmlDocument xmlDocument2 = new XmlDocument();
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			// The fragment file is an embedded resource whose name starts with the assembly name
			// followed by .AJAXConfig.AJAXconfig.xml. If the resource is missing, the stream is
			// null and Load throws.
			Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(string.Format("{0}.AJAXConfig.AJAXconfig.xml", executingAssembly.GetName().Name));
			xmlDocument2.Load(manifestResourceStream);
			// The system.web.extensions section group acts as the marker: when it is present, all
			// seven merges are skipped, so entries are never duplicated. The parent nodes selected
			// below must already exist in the target, since AppendChild is called on them.
			if (xmlDocument.SelectSingleNode("/configuration/configSections/sectionGroup[@name='system.web.extensions']") == null)
			{
				XmlNode root = xmlDocument.SelectSingleNode("/configuration/configSections");
				XmlNodeList xmlNodeList = xmlDocument2.SelectNodes("/configuration/configSections/sectionGroup");
				foreach (XmlNode aChildNode in xmlNodeList)
				{
					// ImportNode with deep set to true copies the node and its whole subtree into
					// the target document, which AppendChild requires for nodes that come from
					// another document.
					root.AppendChild(xmlDocument.ImportNode(aChildNode, true));
				}
				root = xmlDocument.SelectSingleNode("/configuration/system.web/pages/controls");
				XmlNodeList xmlNodeList2 = xmlDocument2.SelectNodes("/configuration/system.web/pages/controls/add");
				foreach (XmlNode aChildNode2 in xmlNodeList2)
				{
					root.AppendChild(xmlDocument.ImportNode(aChildNode2, true));
				}
				root = xmlDocument.SelectSingleNode("/configuration/system.web/compilation/assemblies");
				XmlNodeList xmlNodeList3 = xmlDocument2.SelectNodes("/configuration/system.web/compilation/assemblies/add");
				foreach (XmlNode aChildNode3 in xmlNodeList3)
				{
					root.AppendChild(xmlDocument.ImportNode(aChildNode3, true));
				}
				root = xmlDocument.SelectSingleNode("/configuration/system.web");
				XmlNodeList xmlNodeList4 = xmlDocument2.SelectNodes("/configuration/system.web/httpHandlers");
				foreach (XmlNode aChildNode4 in xmlNodeList4)
				{
					root.AppendChild(xmlDocument.ImportNode(aChildNode4, true));
				}
				root = xmlDocument.SelectSingleNode("/configuration/system.web");
				XmlNodeList xmlNodeList5 = xmlDocument2.SelectNodes("/configuration/system.web/httpModules");
				foreach (XmlNode aChildNode5 in xmlNodeList5)
				{
					root.AppendChild(xmlDocument.ImportNode(aChildNode5, true));
				}
				root = xmlDocument.SelectSingleNode("/configuration");
				XmlNodeList xmlNodeList6 = xmlDocument2.SelectNodes("/configuration/system.web.extensions");
				foreach (XmlNode aChildNode6 in xmlNodeList6)
				{
					root.AppendChild(xmlDocument.ImportNode(aChildNode6, true));
				}
				root = xmlDocument.SelectSingleNode("/configuration");
				XmlNodeList xmlNodeList7 = xmlDocument2.SelectNodes("/configuration/system.webServer");
				foreach (XmlNode aChildNode7 in xmlNodeList7)
				{
					root.AppendChild(xmlDocument.ImportNode(aChildNode7, true));
				}
			}
			// The file is saved even when the marker was found and nothing changed.
			xmlDocument.Save(path);
		}

		public static void UpdateURLRewrite(string path)
		{
			// The pattern is unanchored and case-insensitive, so any line containing the rule,
			// with any spacing or capitalisation, counts as already present.
			Regex regex = new Regex("\\s*ignore-prefix\\s*/scriptresource.axd\\s*", RegexOptions.IgnoreCase);
			using (StreamReader reader = File.OpenText(path))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (regex.IsMatch(line))
					{
						reader.Close();
						return;
					}
				}
			}
			// Only reached when no line matched. The leading newline keeps the rule off the end of
			// a last line that lacks a line break.
			using (StreamWriter writer = File.AppendText(path))
			{
				writer.WriteLine("\nignore-prefix /scriptresource.axd");
			}
		}
	}

}
