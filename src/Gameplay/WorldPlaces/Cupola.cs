/*
 * Cupola component whose Explode method only writes a debug log message.
 */
using UnityEngine;

namespace Game.Gameplay.WorldPlaces
{
    public class Cupola : MonoBehaviour
    {
        public void Explode(Vector3 position) => 
            Debug.Log("Cupola is explode");
    }
}
