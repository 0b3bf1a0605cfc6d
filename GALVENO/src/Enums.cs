/*
 * Shared enumerations; the first two pin explicit integer values, while ChildSynapseIOParentType
 * and LaunchType take implicit values from declaration order, starting at zero.
 */
namespace GALVENO
{
    #region Enums

    public enum NeuralNetworkDisplayMode
    {
        Off = 0,
        Indicitive = 1,
        RealTime = 2
    }

    public enum SVSFormatType
    {
        GreyScale = 0,
        Frequency = 1
    }

    public enum ChildSynapseIOParentType
    {
        SimpleVisionSystem
    }

    public enum LaunchType
    {
        CommandLine,
        Gui,
        ScreenSaver,
        WCFService,
        Unknown,
        UserLaunch
    }

    #endregion
}
