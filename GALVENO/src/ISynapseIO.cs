/*
 * Delegate shapes for passing long values into synapse IO and bumpers, and for reporting a bound
 * output with sender, binding name and composite guid.
 */
namespace GALVENO
{
    public delegate void SynapseIODelegate(long inputValue);

    public delegate void BumperDelegate(long inputValue);

    public delegate void BoundOuptutDelegate(object sender, long outputValue, string bindingName, string compositeguid);
}
