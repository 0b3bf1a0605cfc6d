using Microsoft.Dss.Core.Attributes;

namespace GALVENO.Interfaces
{
    /// <summary>
    /// A helper structure allowing the Interface to use short hand
    /// descriptions to hold hostin environment IO bindings.
    /// </summary>
    public struct SynapseIO
    {
        public string bindingName;
        public string shortName;
        public string description;

        public SynapseIO(string bindingName, string shortName, string description)
        {
            this.bindingName = bindingName;
            this.shortName = shortName;
            this.description = description;
        }

        /// <summary>
        /// All we need the string form to be is the Binding Name in short form.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return bindingName.ToString();
        }
    }
}
