/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): reads a DSS
 * manifest, <Manifest> with a <CreateServiceList> of <ServiceRecordType> entries, each holding a
 * Contract and an optional PartnerList of <Partner> entries (Name, Contract). Elements are matched
 * by local name, so the manifest and dssp namespaces may be written either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Dss.Hosting
{
    /// <summary>
    /// One service of a manifest: its contract and the partner contracts named for it.
    /// </summary>
    internal sealed class ManifestRecord
    {
        public ManifestRecord(string contract, Dictionary<string, string> partnerContracts)
        {
            Contract = contract;
            PartnerContracts = partnerContracts;
        }

        public string Contract { get; private set; }

        /// <summary>
        /// Partner name (local part, without prefix) to contract.
        /// </summary>
        public Dictionary<string, string> PartnerContracts { get; private set; }
    }

    internal static class ManifestReader
    {
        /// <summary>
        /// The services the manifest lists; throws InvalidOperationException for a file that is no
        /// manifest.
        /// </summary>
        public static List<ManifestRecord> Read(string path)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(path);
            }
            catch (XmlException ex)
            {
                throw new InvalidOperationException("Manifest " + path + " is not valid XML: " + ex.Message, ex);
            }
            if (document.Root == null || document.Root.Name.LocalName != "Manifest")
                throw new InvalidOperationException("Manifest " + path + " has no <Manifest> root");

            List<ManifestRecord> records = new List<ManifestRecord>();
            IEnumerable<XElement> serviceRecords = Children(document.Root, "CreateServiceList")
                .SelectMany(list => Children(list, "ServiceRecordType"));
            foreach (XElement serviceRecord in serviceRecords)
            {
                string contract = ChildValue(serviceRecord, "Contract");
                if (string.IsNullOrEmpty(contract))
                {
                    Console.WriteLine("DSS: manifest " + path + " lists a service without a contract; skipped");
                    continue;
                }
                Dictionary<string, string> partners = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                IEnumerable<XElement> partnerEntries = Children(serviceRecord, "PartnerList")
                    .SelectMany(list => Children(list, "Partner"));
                foreach (XElement partner in partnerEntries)
                {
                    string name = ChildValue(partner, "Name");
                    string partnerContract = ChildValue(partner, "Contract");
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(partnerContract))
                        partners[LocalPart(name)] = partnerContract;
                }
                records.Add(new ManifestRecord(contract, partners));
            }
            return records;
        }

        /// <summary>
        /// "prefix:name" gives "name".
        /// </summary>
        public static string LocalPart(string name)
        {
            int colon = name.LastIndexOf(':');
            return colon < 0 ? name : name.Substring(colon + 1);
        }

        private static IEnumerable<XElement> Children(XElement parent, string localName)
        {
            return parent.Elements().Where(e => e.Name.LocalName == localName);
        }

        private static string ChildValue(XElement parent, string localName)
        {
            XElement child = Children(parent, localName).FirstOrDefault();
            return child == null ? null : child.Value.Trim();
        }
    }
}
