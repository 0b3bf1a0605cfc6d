using GALVENO.Organism;

namespace GALVENO.PW.Models {
  /// <summary>
  /// A row of the status lists: the organism model of one organism.
  /// </summary>
  public class OrganismStatusModel : OrganismModel {
    public OrganismStatusModel(IOrganism organism) : base(organism) {
    }
  }
}
