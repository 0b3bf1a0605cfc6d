using GALVENO.Organism;

namespace GALVENO.Mesopotamia
{
    public class LocationCollisions
    {
        public static bool LocationsCollide(ILocation organism1, ILocation organism2)
        {
            if (!CheckAxisCollision(organism1.XAxis, organism1.XRadius, organism2.XAxis, organism2.XRadius)) return false;
            if (!CheckAxisCollision(organism1.YAxis, organism1.YRadius, organism2.YAxis, organism2.YRadius)) return false;
            if (!CheckAxisCollision(organism1.ZAxis, organism1.ZRadius, organism2.ZAxis, organism2.ZRadius)) return false;

            return true;
        }
        #region private Methods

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
