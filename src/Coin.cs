using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// The coin that shows over a solved board when coins are earned. It leaves after lifeTime.
    /// </summary>
    public class Coin : MonoBehaviour
    {
        [SerializeField] private float lifeTime = 1;

        protected virtual void Start()
        {
            Destroy(gameObject, lifeTime);
        }
    }
}
