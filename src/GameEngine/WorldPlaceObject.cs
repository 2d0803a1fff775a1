/*
 * Marks a scene object as a world place of a given type with a point to visit; the visit position
 * is read from that point's transform on each access.
 */
using UnityEngine;

namespace Game.GameEngine
{
    public sealed class WorldPlaceObject : MonoBehaviour
    {
        [SerializeField] private WorldPlaceType _type;
        [SerializeField] private Transform _visitPoint;

        public WorldPlaceType Type => _type;
        public Vector3 VisitPosition => _visitPoint.position;
        public Transform VisitPoint => _visitPoint;
    }
}
