/*
 * Bridge between organisms and a physical world shown through a WPF UserControl. It gets and sets
 * organism locations, registers cells with an ActionType and binds or unbinds each organism's
 * synapse IO. It also reports capacity through MaxEntitysSupported and EntitysConsumed, and offers
 * idle-wait, cleanup and shutdown calls.
 */
using System.Windows.Controls;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IHostingEnvironmentPhysical
    {
        ILocation GetLocation(IOrganism organism);
        ILocation SetLocation(IOrganism organism, ILocation location);

        bool RegisterCell(ICell cell, ActionType actionType);

        bool Registered(IOrganism organism);

        UserControl DisplayControl { get; }


        void BindSynapseIO(IOrganism organism);

        void UnBindSynapseIO(IOrganism organism);

        void CleanUp();

        void WaitForIdle();

        void ShutDownService();

        void SanityCheck();

        void Break();

        int MaxEntitysSupported { get; }

        int EntitysConsumed { get; }

        void HideExternalCameraWindow(bool hide);
    }
}
