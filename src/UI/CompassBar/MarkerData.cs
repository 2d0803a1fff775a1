using System;
using UnityEngine;

namespace Game.UI.CompassBar
{
    /// <summary>
    /// A point that the compass marks; the compass tells markers apart by this instance.
    /// </summary>
    [Serializable]
    public class MarkerData
    {
        public Transform Point;
    }
}
