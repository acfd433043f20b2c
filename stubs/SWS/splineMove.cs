// Stand-in for the path-following library's waypoint mover (not on NuGet): the object moves along
// its waypoints at its speed, round and round; Pause(0) stops it until Resume.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 5f;
        int next;
        bool paused;

        void Update()
        {
            if (paused || waypoints.Length == 0)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[next].position) == 0f)
            {
                next = (next + 1) % waypoints.Length;
            }
        }

        /// <summary>Stops for the given seconds, or until Resume when 0.</summary>
        public void Pause(float seconds)
        {
            paused = true;
            if (seconds > 0f)
            {
                Invoke("Resume", seconds);
            }
        }

        public void Resume()
        {
            paused = false;
        }
    }
}
