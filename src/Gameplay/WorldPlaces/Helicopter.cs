/*
 * Helicopter visual that spins its blades each frame while animation is on. Show and Hide toggle
 * the GameObject together with the spin flag. StartAnimation and StopAnimation toggle only the
 * spin, which lets a controller freeze the blades while the helicopter stays visible.
 */
using UnityEngine;

namespace Game.Gameplay.WorldPlaces
{
    public class Helicopter : MonoBehaviour
    {
        [SerializeField] private float _speed;
        [SerializeField] private Transform _blades;

        private bool _isActivated;
        
        private void Update()
        {
            if (!_isActivated)
                return;

            // Rotates about the blades' local up axis at _speed degrees per second; Time.deltaTime
            // keeps the speed independent of frame rate.
            _blades.Rotate(Vector3.up * _speed * Time.deltaTime);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            StartAnimation();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            StopAnimation();
        }

        public void StopAnimation() => 
            _isActivated = false;

        public void StartAnimation() => 
            _isActivated = true;
    }
}
