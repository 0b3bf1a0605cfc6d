/*
 * Abstract base for an organism's cells. The constructor checks its arguments and adds the new
 * cell to organism.Cells. AddCell and DelCell record the organism's heartbeat count and, for cells
 * that also implement IPhysical, register the change with the host environment. CreateNewCell
 * builds a random concrete cell type by reflection and swaps it for a mutated copy. Subclasses
 * must implement ICell, since the constructor and both registration calls cast this to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using System.Runtime.Serialization;
using CI.Simulation;

namespace GALVENO.Organism
{
    /// <summary>
    /// IsReference keeps object identity, so the cycle between a cell, its Organism and that
    /// organism's Cells is written once. Only Guid and Organism are data members, so HBTSAlive,
    /// HBTSDead and Active read back as 0, 0 and false.
    /// </summary>
    [DataContract(IsReference=true)]
    public abstract class Cell
    {
        private Guid _Guid;
        private uint _hbtsAlive;
        private uint _hbtsDead;
        private GALVENO.Interfaces.IOrganism _organism;
        private bool _active;
        #region constructors

        public Cell(GALVENO.Interfaces.IOrganism organism, Guid guid)
        {
            if (organism == null)
                throw (new ArgumentException("Organism"));
            if (guid == Guid.Empty)
                throw (new ArgumentException("guid"));
                
            this.Guid = guid;
            this.Organism = organism;
            this.Organism.Cells.Add((GALVENO.Interfaces.ICell)this);
            // A new cell starts inactive; only AddCell sets Active, which DelCell then requires.
            this.Active = false;
        }

        #endregion

        #region publicMethods

        public abstract GALVENO.Interfaces.ICell Mutate(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism);
        public abstract string ToString(string value);
        
        /// <summary>
        /// Sets HBTSAlive to the current heartbeat count. A physical cell runs the simulation's
        /// restriction check when a simulation exists, registers a CellAdd, and becomes active only
        /// if the host reports the organism registered. Any other cell becomes active at once.
        /// </summary>
        public virtual void AddCell()
        {
            //Mark the time the cell became alive
            this.HBTSAlive = this.Organism.HeartbeatCount;
            //Only physical cells need register their change
            if (this is GALVENO.Interfaces.IPhysical)
            {
                //See if the simulation class has any restriction, Only perform if has a simulation
                if (this.Organism.HostingEnvironment.Simulation != null)
                    this.Organism.HostingEnvironment.Simulation.RestrictionChecking(this.Organism.HostingEnvironment);
                //Register the addition
                this.Organism.Organisms.hostEnvironment.RegisterPhysicalCell((GALVENO.Interfaces.ICell)this, GALVENO.Interfaces.ActionType.CellAdd);
                //Check this organism has been added and set its state.
                this.Active = this.Organism.HostingEnvironment.HostingEnvironmentPhysical.Registered(this.Organism);
            }
            else
                this.Active = true;
        }
        public virtual void DelCell()
        {
            // Deleting an inactive cell terminates the whole organism and returns, leaving
            // HBTSDead untouched.
            if (!this.Active)
            {
                this.Organism.Terminate("Attemping to delete a not yet active cell");
                return;
            }
            //Mark the time the cell went dead
            this.HBTSDead = this.Organism.HeartbeatCount;
            
            //Only physical cells need register their removal
            if (this is GALVENO.Interfaces.IPhysical)
            {
                // Waits at most Globals.CriticalAcquireLockTimeout for the organisms lock. On
                // timeout a CellException is thrown before Active is cleared, so the cell stays
                // active and the organism stays in Alive.
                if (Monitor.TryEnter(this.Organism.Organisms, Globals.CriticalAcquireLockTimeout))
                {
                    // Removing any physical cell moves its whole organism from Alive to Dead, done
                    // under the lock together with the CellDel registration.
                    try
                    {
                        //Move the organism into the dead colleciton.
                        this.Organism.Organisms.Alive.Remove(this.Organism);
                        this.Organism.Organisms.Dead.Add(this.Organism);
                        //Register the removal
                        this.Organism.Organisms.hostEnvironment.RegisterPhysicalCell((GALVENO.Interfaces.ICell)this, GALVENO.Interfaces.ActionType.CellDel);
                    }
                    finally { Monitor.Exit(this.Organism.Organisms); }
                }
                else { throw (new CellException("Unable to acquire lock on Organism.Organisms")); }
                
            }
            this.Active = false;
        }

        public static Interfaces.ICell CreateNewCell(double mutationRate, GALVENO.Interfaces.IOrganism childOrganism)
        {
            if (childOrganism == null)
                throw (new System.ArgumentException("Organism"));
            ArrayList concreteClasses = Globals.GetConcreteClasses(typeof(GALVENO.Interfaces.ICell));
            GALVENO.Interfaces.ICell cell;
            Type t;
            do
            {
                // Draws random types until one is a concrete class, rejecting INeuron types when
                // the child organism has no neural system. The list must hold at least one
                // acceptable type for the loop to end.
                t = (Type)concreteClasses[GALVENO.Organism.Mutation.CollectionSelect(concreteClasses)];
                //Ensure we are an ICell, not abstract, AND
                //Neuron types can only exist if it has a neural system assigned
            } while(t.IsClass == false ||
                    t.IsAbstract == true ||
                    (typeof(GALVENO.Interfaces.INeuron).IsAssignableFrom(t) && childOrganism.NeuralSystem == null));
            // The chosen type needs a public constructor taking (IOrganism, Guid), matched here by
            // exact parameter types.
            ConstructorInfo c = t.GetConstructor(new Type[] { typeof(GALVENO.Interfaces.IOrganism), typeof(Guid) });
            cell = c.Invoke(new Object[] { childOrganism, Guid.NewGuid() }) as GALVENO.Interfaces.ICell;
            // Cell is abstract, so the built object's type never equals it and this branch always
            // runs. The fresh cell is taken back out of Cells, and the returned cell is its
            // mutated copy for childOrganism.
            if (!cell.GetType().Equals(typeof(GALVENO.Organism.Cell)))
            {
                childOrganism.Cells.Remove(cell);
                cell = cell.Mutate(mutationRate, childOrganism);
            }
            return cell;
        }

        /// <summary>
        /// Compares runtime type, Guid and both heartbeat timestamps; Organism and Active are not
        /// compared, and a null cell gives false.
        /// </summary>
        public virtual bool EqualsValueTypes(GALVENO.Interfaces.ICell cell)
        {
            if (cell == null)
                return (false);
            if (!this.GetType().Equals(cell.GetType()))
                return (false);
            if (cell.Guid != this.Guid)
                return (false);
            if (cell.HBTSAlive != this.HBTSAlive)
                return (false);
            if (cell.HBTSDead != this.HBTSDead)
                return (false);
            return (true);
        }
        #endregion

        #region properties

        [DataMember]
        public Guid Guid
        {
            get { return (this._Guid); }
            set { this._Guid = value; }
        }
        public uint HBTSAlive
        {
            get { return (this._hbtsAlive); }
            set { this._hbtsAlive = value; }
        }
        public uint HBTSDead
        {
            get { return (this._hbtsDead); }
            set { this._hbtsDead = value; }
        }
        [DataMember]
        public GALVENO.Interfaces.IOrganism Organism
        {
            get { return (this._organism); }
            set { this._organism = value; }
        }
        public bool Active
        {
            get { return (this._active); }
            set { this._active = value; }
        }

        #endregion

        #region exceptions

        public class CellException : Exception
        {
            public CellException(string message) : base(message) { }
        }

        #endregion
    }
}
