/*
 * A plain place interaction: entering the place offers the player a prompt, leaving withdraws it,
 * and interacting starts a visit of this place.
 */
using Game.GameEngine;
using UnityEngine;

namespace Game.Meta.Quests
{
    public class WorldPlaceInteractComponent : BaseInteractComponent
    {
        public override void StartInteract()
        {
            PlayerInteractComponent.AddInteractable(this);
            IsInteractable = true;
        }

        public override void FinishInteract()
        {
            // RemoveInteraction takes no argument, so the flag keeps this from clearing the
            // player's interaction when this component never registered one.
            if (IsInteractable)
            {
                PlayerInteractComponent.RemoveInteraction();
                IsInteractable = false;
            }
        }

        protected override void OnInteract()
        {
            print($"World place {WorldPlaceObject.Type} interact");
            WorldPlaceInteractor.StartVisit(WorldPlaceObject.Type);
        }
    }
}
