/*
 * Contract for a display that renders the environment and shows one selected organism.
 */
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public interface IDisplayUserControl
    {
        void RenderObjects(IHostingEnvironment hostingEnvironment);
        void DisplaySelectedItem(IOrganism organism);
        bool DisplayEnabled { get; set; }
    }
}
