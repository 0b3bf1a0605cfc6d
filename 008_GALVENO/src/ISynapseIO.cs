namespace GALVENO
{
    public delegate void SynapseIODelegate(long inputValue);
}
