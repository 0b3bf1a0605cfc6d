/*
 * Stand-in for the Microsoft Robotics DSS runtime (not served by any registry): reads a DSS
 * manifest, <Manifest> with a <CreateServiceList> of <ServiceRecordType> entries, each holding a
 * Contract. Elements are matched by local name, so the manifest and dssp namespaces may be written
 * either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Dss.Hosting
{
    internal static class ManifestReader
    {
        /// <summary>
        /// The contracts of the services the manifest lists; throws InvalidOperationException for a file that is no
        /// manifest.
        /// </summary>
        public static List<string> Read(string path)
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

            List<string> records = new List<string>();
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
                records.Add(contract);
            }
            return records;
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
