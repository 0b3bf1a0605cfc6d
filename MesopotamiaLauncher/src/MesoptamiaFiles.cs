/*
 * Stores a path and executable name as data-contract members and renders both as one readable
 * line.
 */
using System.Runtime.Serialization;

namespace MesopotamiaLauncher
{
	[DataContract]
	public class MesoptamiaFiles
	{
		[DataMember]
		public string MesopotamiaExecutable;

		[DataMember]
		public string MesopotamiaPath;

		/// <summary>
		/// Output looks like "Path : X Exectuable : Y".
		/// </summary>
		public override string ToString()
		{
			string tos = "";

			tos += "Path : " + MesopotamiaPath;
			tos += " Exectuable : " + MesopotamiaExecutable;
			return tos;
		}
	}
}
