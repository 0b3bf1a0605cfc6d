/*
 * Defines the contracts for an organism model in which DNA holds chromosomes, chromosomes hold
 * genes, and genes carry requirements and an ActionType. Mutate at the DNA, chromosome, gene and
 * cell levels takes a mutation rate and the child organism. Most of these levels also offer an
 * EqualsValueTypes comparison. Further interfaces cover saving and loading a hosting environment,
 * scoring organisms, and display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GALVENO.Interfaces {
    /// <summary>
    /// Values are set explicitly so stored integers keep their meaning if members move; an
    /// unassigned field reads as Unknown, which is zero.
    /// </summary>
    public enum ActionType : int {
        Unknown = 0,
        AddCell = 1,
        DelCell = 2,
        RemoveCell = 3,
        NotApplicable = 4
    };

    /// <summary>
    /// Process is zero, so a default ActiveState means processed, not ignored.
    /// </summary>
    public enum ActiveState : int {
        Process = 0,
        Ignore = 1
    };

    /// <summary>
    /// Unknown is zero, so an unset comparison is never taken for Equal.
    /// </summary>
    public enum ComparisonType : int {
        Unknown = 0,
        Equal = 1,
        GreaterThan = 2,
        LessThan = 3
    };

    public interface ICameraDisplay {
        void UpdateCamera(string cameraName, Bitmap cameraBitmap);
    }

    public interface IDAL {
        /// <summary>
        /// Load takes an existing environment and returns one; both methods take a count limit, and
        /// Save reports success as a bool.
        /// </summary>
        IHostingEnvironment LoadHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxLoadCount);
        bool SaveHostingEnvironment(string environment, IHostingEnvironment hostEnvironment, int maxSaveCount);
    }

    public interface ICell {
        void AddCell();
        void DelCell();
        uint HBTSAlive { get; }
        uint HBTSDead { get; }
        IOrganism Organism { get; set; }
        Guid Guid { get; set; }
        bool Active { get; set; }
        /// <summary>
        /// Takes the child organism as a parameter, the same signature used by genes, chromosomes
        /// and DNA.
        /// </summary>
        ICell Mutate(double mutationRate, IOrganism childOrganism);
        bool EqualsValueTypes(ICell cell);
        string ToString(string value);
    }

    public interface ICellCollection : IList<ICell> {
        ICellCollection Mutate(double mutationRate, IOrganism childOrganism);
        ICell Find(Guid guid);
        /// <summary>
        /// The string overload allows lookup by the textual form of a Guid.
        /// </summary>
        ICell Find(string guid);
        ICell FindPhysicalZygote();
        INeuronCollection Neurons();
        bool EqualsValueTypes(ICellCollection cells);
    }

    public interface IChromosome {
        Guid Guid { get; set; }
        IGeneCollection Genes { get; set; }
        IChromosome Mutate(double mutationRate, IOrganism childOrganism);
        bool EqualsValueTypes(IChromosome chromosome);
    }

    public interface IChromosomeCollection : IList<IChromosome> {
        IChromosomeCollection Mutate(double mutationRate, IOrganism childOrganism);
        IChromosome Find(Guid guid);
    }

    public interface IDisplayUserControl {
        bool DisplayEnabled { get; set; }
        void RenderObjects(IHostingEnvironment hostingEnvironment);
        void DisplaySelectedItem(IOrganism organism);
    }

    public interface IDNA {
        bool Grow();
        IChromosomeCollection Chromosomes { get; set; }
        IGeneCollection ActioningGenes { get; set; }
        IDNA Mutate(double mutationRate, IOrganism childOrganism);
        bool EqualsValueTypes(IDNA dna);
    }

    public interface IFitnessFunction {
        /// <summary>
        /// Scores one organism as a long, selects a list of fittest from a collection, and takes a
        /// per-organism Heartbeat call.
        /// </summary>
        void UpdateOrganisms(IOrganismCollection organisms);
        List<IOrganism> Fittest(IOrganismCollection organisms);
        void Heartbeat(IOrganism organism);
        long EvaluateFitness(IOrganism organism);
    }

    public interface IGene {
        Guid Guid { get; set; }
        IOrganism Organism { get; set; }
        ActionType ActionType { get; set; }
        bool Actioned { get; set; }
        IRequirementCollection Requirements { get; set; }
        /// <summary>
        /// Actionable is a check kept separate from Action, with Actioned as a settable flag on the
        /// gene.
        /// </summary>
        bool Actionable();
        void Action();
        IGene Mutate(double mutationRate, IOrganism childOrganism);
        bool EqualsValueTypes(IGene gene);
    }
}
