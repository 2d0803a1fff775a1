/*
 * Adds and removes this object's surprise marker on the injected compass, passing the same
 * serialized MarkerData instance to both calls.
 */
using Game.UI.CompassBar;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.Interaction
{
    public class SurpriseMarkerComponent : MonoBehaviour
    {
        [SerializeField] private MarkerData _markerData = new MarkerData();
        [Inject] private Compass _compass;

        public void AddMarker()
        {
            _compass.AddSurpriseMarker(_markerData);
        }

        public void RemoveMarker()
        {
            _compass.RemoveSurpriseMarker(_markerData);
        }
    }
}
