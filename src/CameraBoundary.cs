using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// The edges of the orthographic camera's view in world units. It sits on the camera's object.
    /// </summary>
    public class CameraBoundary : MonoBehaviour
    {
        private Camera ViewCamera => GetComponent<Camera>();

        private float Height => ViewCamera.orthographicSize * 2;
        public float Width => Height * ViewCamera.aspect;
        public float Left => transform.position.x - Width / 2;
        public float Top => transform.position.y + Height / 2;
        public float Bottom => transform.position.y - Height / 2;
    }
}
