/*
 * A point with a radius on each axis; CompareAxis matches it against another location to a given
 * number of decimal places.
 */
namespace GALVENO.Organism
{
    public interface ILocation
    {
        float XAxis { get; set; }

        float YAxis { get; set; }

        float ZAxis { get; set; }

        float XRadius { get; set; }

        float YRadius { get; set; }

        float ZRadius { get; set; }

        bool CompareAxis(ILocation location, int compareDecimalPlaces);
    }
}
