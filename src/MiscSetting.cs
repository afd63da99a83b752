/*
 * Inspector-filled container for the camera, camera boundary, countdown timer, coin, reward and
 * tutorial settings. Each value is exposed as a read-only property returned unchanged, so other
 * scripts share one configuration.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649

namespace FitIt2D
{
    public class MiscSetting : MonoBehaviour
    {
        [Header("Scripts' reference")]
        [SerializeField]
        private Camera mainCamera;

        [SerializeField]
        private CameraBoundary cameraBoundary;

        [SerializeField]
        private CountDownTimer countDownTimer;

        [Header("CountDownTimer's setting")]
        [SerializeField]
        private Image timeSlider;

        [Header("Coin's setting")]
        [SerializeField]
        private Coin coinPrefab;

        [SerializeField]
        private int rewardAmout;

        [SerializeField, Range(0.01f, 1f)]
        private float coinSpawnRate;

        [SerializeField]
        private GameObject tutorialPanel;

        [Header("Tutorial's setting")]
        [SerializeField]
        private string firstTimePlayKey = "FIRST_TIME_PLAY_KEY";

        public Camera MainCamera
        {
            get { return mainCamera; }
        }

        public CameraBoundary CameraBoundary
        {
            get { return cameraBoundary; }
        }

        public CountDownTimer CountDownTimer
        {
            get { return countDownTimer; }
        }

        public Image TimeSlider
        {
            get { return timeSlider; }
        }

        public Coin CoinPrefab
        {
            get { return coinPrefab; }
        }

        public int RewardAmout
        {
            get { return rewardAmout; }
        }

        public float CoinSpawnRate
        {
            get { return coinSpawnRate; }
        }

        public string FirstTimePlayKey
        {
            get { return firstTimePlayKey; }
        }

        public GameObject TutorialPanel
        {
            get { return tutorialPanel; }
        }
    }
}
