using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Interfaces;
using GALVENO.Mesopotamia.Dal;
using GALVENO.Misc;
using GALVENO.Organism;

namespace GALVENO.DAL
{
  /// <summary>
  ///   Creates an IDAL object.
  /// </summary>
  public class DalFactory
  {
    #region Public Methods
    /// <summary>
    ///   Gets the data access layer for load.
    /// </summary>
    /// <param name="environment">The directory argument.</param>
    /// <param name="hostEnvironment">The host environment.</param>
    /// <returns></returns>
    public static IDAL GetDalLoad(string environment, IHostingEnvironment hostEnvironment)
    {
      var gridWSDAL = new GridWSDAL();
      if (GridWSDAL.GridOnline())
        return gridWSDAL;

      var xmlDAL = new XMLDAL();
      if (xmlDAL.LoadHostingEnvironment(environment, hostEnvironment, 0, new List<Guid>()) != null)
        return xmlDAL;

      return new TestDAL();
    }

    /// <summary>
    ///   Gets the IDAL object for saving.
    /// </summary>
    /// <returns></returns>
    public static IDAL GetDalSave()
    {
      var gridWSDAL = new GridWSDAL();
      if (GridWSDAL.GridOnline())
        return gridWSDAL;

      return new XMLDAL();
    }

    /// <summary>
    ///   Creates the fittest list. and return it in an enumeration
    /// </summary>
    /// <param name="hostEnvironment">The host environment.</param>
    /// <returns></returns>
    public static IEnumerable<Organism.Organism> CreateFittestList(IHostingEnvironment hostEnvironment)
    {
      // models are fittest in descending order
      var fittestList = hostEnvironment.FitnessFunction.Fittest(hostEnvironment.Organisms);

      return from organism in fittestList where organism.FitnessValue > 0 select (Organism.Organism) organism;
    }
    #endregion Methods

    #region Fields
    private static readonly SimEnv SimEnv = SimEnv.Instance;
    #endregion Fields
  }
}
