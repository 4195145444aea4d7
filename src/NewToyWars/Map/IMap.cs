/*
 * Indexes map elements and levels by identification, and moves focus to a position either at once
 * or over timeToArrive, with an optional callback on arrival.
 */
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using System;
using UnityEngine;

namespace peldador.NewToyWars.Map
{
    public interface IMap
    {
        MapElementShortcut this[MapElementIdentification mapElementIdentification] { get; }
        LevelShortcut this[LevelIdentification levelIdentification] { get; }
        void Focus(Vector3 globalPosition);
        void FocusWithVelocity(Vector3 globalPosition, float timeToArrive, Action onArriveAction = null);
    }
}
