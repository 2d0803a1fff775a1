using Game.GameEngine;
using Zenject;

namespace Game.Gameplay.Hero
{
    /// <summary>
    /// The player entering a world place's trigger starts a visit of that place; leaving ends it.
    /// </summary>
    public sealed class WorldPlaceVisitor : TriggerObserver<WorldPlaceTrigger>
    {
        [Inject] private WorldPlaceVisitInteractor _worldPlaceVisitInteractor;

        protected override void OnPlayerEntered(WorldPlaceTrigger target)
        {
            _worldPlaceVisitInteractor.StartVisit(target.PlaceType);
        }

        protected override void OnPlayerExited(WorldPlaceTrigger target)
        {
            _worldPlaceVisitInteractor.EndVisit(target.PlaceType);
        }
    }
}
