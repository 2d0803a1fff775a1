using System;

namespace Game.GameEngine
{
    /// <summary>
    /// Reports the player coming to and leaving a world place.
    /// </summary>
    public class WorldPlaceVisitInteractor
    {
        public event Action<WorldPlaceType> VisitStarted;
        public event Action<WorldPlaceType> VisitEnded;

        public void StartVisit(WorldPlaceType type)
        {
            VisitStarted?.Invoke(type);
        }

        public void EndVisit(WorldPlaceType type)
        {
            VisitEnded?.Invoke(type);
        }
    }
}
