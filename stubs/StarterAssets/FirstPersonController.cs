// Stand-in for the Starter Assets first-person walking script, not its code: while it is enabled and
// the game is not paused, it walks the player toward the point it is given.
using UnityEngine;

namespace StarterAssets
{
    public class FirstPersonController : MonoBehaviour
    {
        public float MoveSpeed = 4f;
        public Vector3? destination;

        private void Update()
        {
            if (PauseState.IsPaused || destination == null) return;
            transform.position = Vector3.MoveTowards(transform.position, destination.Value, MoveSpeed * Time.deltaTime);
        }
    }
}
