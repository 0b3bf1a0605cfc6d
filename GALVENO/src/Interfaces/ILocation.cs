/*
 * Contract for a 3D position with per-axis radii and a comparison against another location.
 */
namespace GALVENO.Interfaces
{
    public interface ILocation
    {
        float XAxis { get; set; }
        float YAxis { get; set; }
        float ZAxis { get; set; }
        float XRadius { get; set; }
        float YRadius { get; set; }
        float ZRadius { get; set; }
        bool CompareAxis(ILocation location);
    }
}
