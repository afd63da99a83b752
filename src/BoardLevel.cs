/*
 * A ScriptableObject asset describing one difficulty stage: the time limit for each board, the
 * board size, and how many boards use this stage before the next one.
 */
using System;
using UnityEngine;

namespace FitIt2D
{
    [CreateAssetMenu(fileName = "BoardLevel", menuName = "ScriptableObject/BoardLevels")]
    public class BoardLevel : ScriptableObject
    {
        public float TotalTime => totalTime;
        public int GridSize => gridSize;
        public int Length => length;

        [SerializeField, Tooltip("Player will has to solve the board within this amount of time.")]
        private float totalTime = 10;
        [SerializeField, Range(2, 3), Tooltip("Size of the board.")]
        private int gridSize = 2;
        [SerializeField, Tooltip("Number of boards will be spawned with this BoardLevel before go to the next one.")]
        private int length = 1;

        /// <summary>
        /// Runs in the editor and only logs when a value turns negative; it does not clamp it. The
        /// Range attribute on gridSize limits the inspector slider, not values set any other way.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (totalTime < 0)
            {
                Debug.LogError("Detected a negative totalTime value in this BoardLevel: " + name);
            }

            if (length < 0)
            {
                Debug.LogError("Detected a negative length value in this BoardLevel: " + name);
            }
        }
    }
}
