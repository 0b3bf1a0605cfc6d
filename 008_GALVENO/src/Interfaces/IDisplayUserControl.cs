/*
 * Contract for a display that renders the environment and shows one selected organism.
 */
namespace GALVENO.Interfaces
{
    public interface IDisplayUserControl
    {
        void RenderObjects(IHostingEnvironment hostingEnvironment);
        void DisplaySelectedItem(IOrganism organism);
        bool DisplayEnabled { get; set; }
    }
}
