/*
 * Tests whether two locations overlap by treating each as a centre with its own radius on X, Y and
 * Z. A collision needs overlap on all three axes, so one separated axis rules it out.
 */
using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
    public class LocationCollisions
    {
        public static bool LocationsCollide(ILocation location1, ILocation location2)
        {
            if (!CheckAxisCollision(location1.XAxis, location1.XRadius, location2.XAxis, location2.XRadius)) return false;
            if (!CheckAxisCollision(location1.YAxis, location1.YRadius, location2.YAxis, location2.YRadius)) return false;
            if (!CheckAxisCollision(location1.ZAxis, location1.ZRadius, location2.ZAxis, location2.ZRadius)) return false;

            return true;
        }
        #region private Methods

        /// <summary>
        /// Each interval is axis ± radius, and touching edges count as overlap. Example: 10 with
        /// radius 2 against 5 with radius 3 gives 8 &gt; 8, which is false, so they collide.
        /// </summary>
        private static bool CheckAxisCollision(float org1Axis, float org1Radius,
                                               float org2Axis, float org2Radius)
        {
            if (org1Axis > org2Axis)
            {
                if ((org1Axis - org1Radius) > (org2Axis + org2Radius))
                    return false;
            }
            else
            {
                if ((org1Axis + org1Radius) < (org2Axis - org2Radius))
                    return false;
            }
            return true;
        }
        #endregion 
    }
}
