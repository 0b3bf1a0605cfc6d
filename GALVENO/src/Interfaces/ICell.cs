/*
 * Defines the ActionType values that genes and cell registration use, and the cell contract. A
 * cell can be added or deleted, and it exposes the HBTSAlive and HBTSDead counters. It belongs to
 * an organism, has a settable Guid and active flag, and can mutate into a cell for a child
 * organism.
 */
using System;
using GALVENO.Organism;

namespace GALVENO.Interfaces
{
    public enum ActionType
    {
        Unknown,
        AddCell,
        DelCell,
        RemoveCell,
        NotApplicable,
        LinkCell,
        UnlinkCell,
        Born,
        Dead,
        Delete,
        Inactive,
        Action
    }

    public interface ICell
    {
        void AddCell();

        void DelCell();

        uint HBTSAlive { get; }

        uint HBTSDead { get; }

        IOrganism Organism { get; set; }

        Guid Guid { get; set; }

        bool Active { get; set; }

        ICell Mutate(double mutationRate, IOrganism childOrganism);

        bool EqualsValueTypes(ICell cell);

        string ToString(string value);
    }
}
