/*
 * Counts down from a start value in seconds and shows it as two digits. StartTimer loads the
 * value, and Update subtracts frame time while counting is on and not paused, then writes the
 * formatted seconds to the text. Once the value drops below zero, the text shows "00" and
 * StopTimer presses the assigned no button through the event system. Awake stores the last-woken
 * component in a static instance for other code to reach.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace InfiniteRunner.Game
{
    public class Counter : MonoBehaviour
    {

        public Text CounterText;
        public static Counter instance;

        public Button noButton;

        bool gameOverScreen = false;

        float currentTime = 0.0f;
        /// <summary>
        /// Update multiplies frame time by this, so the value falls.
        /// </summary>
        private int timeDirection = -1;
        private bool startCounting;


        bool isPause = false;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            
        }

        public void StartCount()
        {
            StartTimer(5);
        }

        void Update()
        {
            if (startCounting && isPause == false)
            {
                // For example, a start of 5 becomes 4.5 after half a second, and the label shows
                // "04".
                currentTime += timeDirection * Time.deltaTime;

                if (GetFloatTime() >= 0)
                {
                    CounterText.text = GetFormatedTime(GetFloatTime());
                }
                else
                {
                    CounterText.text = "00";
                    StopTimer();
                }
            }


        }

        public void ResetTimer()
        {
            currentTime = 0.0f;
            // Resetting also fires the no button through StopTimer. Use StopTimerWithoutExecution
            // to halt counting silently.
            StopTimer();
        }

        /// <summary>
        /// Params: max time in seconds.
        /// </summary>
        /// <param name="maxTime"></param>
        public void StartTimer(float maxTime)
        {
            //stop current timer and restart a new timer
            currentTime = maxTime;

            this.startCounting = true;
        }

        public void PauseTimer()
        {
            isPause = true;
        }

        public void ResumeTimer()
        {
            isPause = false;
        }

        public void StopTimerWithoutExecution()
        {
            this.startCounting = false;
        }

        public void StopTimer()
        {
            this.startCounting = false;

            PointerEventData pointer = new PointerEventData(EventSystem.current);

            // The submit handler makes the button act as if clicked, running its onClick
            // listeners.
            ExecuteEvents.Execute(noButton.gameObject, pointer, ExecuteEvents.submitHandler);
        }

        /// <summary>
        ///     Returns the current time in seconds.
        /// </summary>
        /// <returns> The seconds.</returns>
        public float GetFloatTime()
        {
            return currentTime;
        }

        /// <summary>
        /// Return current time seconds into ss format
        /// </summary>
        public string GetFormatedTime(float timeInSeconds = -1)
        {

            TimeSpan t;
            // -1 is the default and means "use the current value". An explicit -1 behaves the
            // same.
            if (timeInSeconds == -1)
            {
                t = TimeSpan.FromSeconds(currentTime);
            }
            else
            {
                t = TimeSpan.FromSeconds(timeInSeconds);
            }

            // Only the seconds part (0 to 59) is shown, so 65 s displays "05".
            return string.Format("{0:D2}", t.Seconds);
        }
    }
}
