using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO
{
    /// <summary>
    /// Updates the display for the given hosting environment.
    /// </summary>
    /// <param name="hostingEnvironment"></param>
    public delegate void UpdateDisplayDelegate(IHostingEnvironment hostingEnvironment);

    /// <summary>
    /// Updates the current item being displayed
    /// </summary>
    /// <param name="organism"></param>
    public delegate void SetSelectedItemDelegate(IOrganism organism);
}
