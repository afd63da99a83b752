using System;
using UnityEngine;
using UnityEngine.UI;

namespace FitIt2D
{
    /// <summary>
    /// Counts a board's time down and shows the part left on a fill image. OnTimeOut is raised once
    /// when it runs out.
    /// </summary>
    public class CountDownTimer : MonoBehaviour
    {
        public Action OnTimeOut;

        private Image timeSlider;
        private float totalTime;
        private float timeLeft;
        private bool isCounting;

        public void StartCountDown(float totalTime, Image timeSlider)
        {
            this.totalTime = totalTime;
            this.timeSlider = timeSlider;
            timeLeft = totalTime;
            isCounting = true;
        }

        public void StopCountDown()
        {
            isCounting = false;
        }

        private void Update()
        {
            if (!isCounting)
                return;

            timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
            timeSlider.fillAmount = timeLeft / totalTime;
            if (timeLeft > 0)
                return;

            isCounting = false;
            OnTimeOut?.Invoke();
        }
    }
}
