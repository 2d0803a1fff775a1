/*
 * Announces the start of an interaction with a place type; with no subscribers, the call does
 * nothing.
 */
using System;

namespace Game.GameEngine
{
    public class WorldPlaceInteractor
    {
        public event Action<WorldPlaceType> InteractStarted;

        public void StartVisit(WorldPlaceType type)
        {
            InteractStarted?.Invoke(type);
        }
    }
}
