/*
 * Adapts an organism for data binding. The constructor subscribes to four organism events, and
 * each handler raises a change notification named after the matching property, which reads its
 * value live from the organism. Dispose removes the same four handlers and should be called once
 * the model is no longer used. IsSelected is selection state kept only here.
 */
using System;
using GALVENO.Interfaces;
using GALVENO.Misc;
using GALVENO.Organism;

namespace GALVENO.PW.Models {
  /// <summary>
  /// Wraps IOrganism and adds convenience properties and notifications.
  /// </summary>
  public class OrganismModel : DataModel, IDisposable {
    public IOrganism organism { get; private set; }
    private bool isSelected;

    #region constructor
    public OrganismModel(IOrganism organism) {
      this.organism = organism;
      organism.EnergyChangeEvent += OnEnergyChange;
      organism.HeartbeatChangeEvent += OnHeartbeatChange;
      organism.RegistrationChangeEvent += OnRegistrationChange;
      organism.BornChangeEvent += OnBornChange;
    }

    private void OnBornChange() {
      RaisePropertyChanged("Born");
    }

    private void OnRegistrationChange() {
      RaisePropertyChanged("Registered");
    }

    /// <summary>
    /// The passed value is ignored, because the Energy getter re-reads the organism.
    /// </summary>
    private void OnEnergyChange(long inputValue) {
      RaisePropertyChanged("Energy");
    }

    private void OnHeartbeatChange() {
      RaisePropertyChanged("Heartbeat");
    }

    public override string ToString() {
      return organism.ToString();
    }
    #endregion

    #region public properties
    public string Type {
      // The text comes from the physical zygote found among the organism's cells.
      get { return organism.Cells.FindPhysicalZygote().ToString(); }
    }
    public long Heartbeat {
      get { return organism.HeartbeatCount; }
    }
    public long Energy {
      get { return organism.Energy; }
    }
    public bool Registered {
      // Registration is asked of the shared host environment, not the organism itself.
      get { return SimEnv.Instance.HostEnvPhysical.Registered(organism); }
    }
    public bool Born {
      get { return organism.Born; }
    }
    public bool IsSelected {
      get { return isSelected; }
      set {
        // Notifies only on a real change.
        if(isSelected != value) {
          isSelected = value;
          RaisePropertyChanged("IsSelected");
        }
      }
    }
    #endregion

    public void Dispose() {
      organism.EnergyChangeEvent -= OnEnergyChange;
      organism.HeartbeatChangeEvent -= OnHeartbeatChange;
      organism.RegistrationChangeEvent -= OnRegistrationChange;
      organism.BornChangeEvent -= OnBornChange;
    }
  }
}
