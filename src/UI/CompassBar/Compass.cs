/*
 * Keeps one UI icon per MarkerData in a dictionary. AddMarker and AddSurpriseMarker differ only in
 * the prefab they create under the bar, and both remove calls destroy the icon. The camera
 * transform comes from the injected player service, so Construct must run before Update or any
 * add.
 */
using System.Collections.Generic;
using Game.GameEngine;
using Modules.BaseUI;
using UnityEngine;
using Zenject;

namespace Game.UI.CompassBar
{
    /// <summary>
    /// The compass HUD bar. Each frame every marker's icon is placed on the bar by the angle
    /// between the camera's forward and the direction to the marker's point, both flattened on y;
    /// a point outside the field of view stays at the bar's edge.
    /// </summary>
    public class Compass : HudView
    {
        [SerializeField] private RectTransform _bar;
        [SerializeField] private RectTransform _markerIconPrefab;
        [SerializeField] private RectTransform _surpriseMarkerIconPrefab;
        [SerializeField] private float _barWidth = 400f;
        [SerializeField] private float _fieldOfView = 180f;

        private readonly Dictionary<MarkerData, RectTransform> _icons = new Dictionary<MarkerData, RectTransform>();
        private Transform _cameraTransform;

        [Inject]
        public void Construct(IPlayerService playerService)
        {
            _cameraTransform = playerService.GetPlayer().CameraController.DefaultCamera.transform;
        }

        public void AddMarker(MarkerData markerData)
        {
            AddIcon(markerData, _markerIconPrefab);
        }

        public void RemoveMarker(MarkerData markerData)
        {
            RemoveIcon(markerData);
        }

        public void AddSurpriseMarker(MarkerData markerData)
        {
            AddIcon(markerData, _surpriseMarkerIconPrefab);
        }

        public void RemoveSurpriseMarker(MarkerData markerData)
        {
            RemoveIcon(markerData);
        }

        private void AddIcon(MarkerData markerData, RectTransform prefab)
        {
            // A marker that is already shown is ignored, even when added with the other prefab.
            if (_icons.ContainsKey(markerData))
            {
                return;
            }

            var icon = Instantiate(prefab, _bar);
            icon.name = markerData.Point.name;
            _icons[markerData] = icon;
            // Placing the icon now keeps it from sitting at the prefab's position until the next
            // Update.
            PlaceIcon(markerData, icon);
        }

        private void RemoveIcon(MarkerData markerData)
        {
            if (_icons.Remove(markerData, out var icon))
            {
                Destroy(icon.gameObject);
            }
        }

        private void Update()
        {
            foreach (var pair in _icons)
            {
                PlaceIcon(pair.Key, pair.Value);
            }
        }

        private void PlaceIcon(MarkerData markerData, RectTransform icon)
        {
            // If the point is unset or destroyed, the icon stays at its last position; Unity's ==
            // null is true for destroyed objects.
            if (markerData.Point == null)
            {
                return;
            }

            var forward = _cameraTransform.forward;
            var direction = markerData.Point.position - _cameraTransform.position;
            // Zeroing y keeps height out of the angle, so only the left or right bearing counts.
            forward.y = direction.y = 0;
            var angle = Vector3.SignedAngle(forward, direction, Vector3.up);
            // With the defaults of 180 and 400, a point 45 degrees to the right gives 45/90 = 0.5,
            // which times 200 puts x at 100. A point at 120 degrees clamps to 1 and sits at x 200,
            // the right edge.
            var x = Mathf.Clamp(angle / (_fieldOfView * 0.5f), -1f, 1f) * _barWidth * 0.5f;
            icon.anchoredPosition = new Vector2(x, 0f);
        }
    }
}
