/*
 * Runs the game-state flow: Prepare, then Playing, then PreGameOver after PlayerController's death
 * event, then GameOver. Every change is published through a static event. One live instance is
 * kept. Restarting reloads the active scene, and a static flag survives the reload so the fresh
 * instance's Start passes through Prepare straight into StartGame. Background music starts with
 * Playing and stops on PreGameOver and GameOver.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FitIt2D
{
    public class GameManager : MonoBehaviour
    {
        [Header("Current game state")]
        [SerializeField]
        private GameState _gameState;

        [Header("Set the target frame rate for this game")]
        [Tooltip("Use 60 for games requiring smooth quick motion, set -1 to use platform default frame rate")]
        public int targetFrameRate = 30;
        private static int _gameCount = 0;
        /// <summary>
        /// Handlers receive the new state first, then the previous one.
        /// </summary>
        public static event Action<GameState, GameState> GameStateChanged;
        public static GameManager Instance { get; private set; }

        public GameState GameState
        {
            get { return _gameState; }
            private set
            {
                // Assigning the state it already has raises no event.
                if (value != _gameState)
                {
                    var oldState = _gameState;
                    _gameState = value;
                    if (GameStateChanged != null)
                        GameStateChanged(_gameState, oldState);
                }
            }
        }
        /// <summary>
        /// Static, so the count survives scene reloads; only GameOver increments it.
        /// </summary>
        public static int GameCount
        {
            get { return _gameCount; }
            private set
            {
                _gameCount = value;

            }
        }
        private void OnEnable()
        {
            PlayerController.PlayerDied += PlayerController_PlayerDied;
        }


        private void OnDisable()
        {
            PlayerController.PlayerDied -= PlayerController_PlayerDied;
        }

        private void Awake()
        {
           
            // A newer instance wins: the existing one's GameObject is destroyed immediately, and
            // this one takes its place.
            if (Instance == null)
            {
                Instance = this;
            }

            else
            {
                DestroyImmediate(Instance.gameObject);
                Instance = this;
            }
        }

        private void OnDestroy()
        {
            // Clears the reference only if it still points here, so destroying a replaced instance
            // does not erase its successor.
            if (Instance == this)
            {
                Instance = null;
            }
        }

        void Start()
        {
            Application.targetFrameRate = targetFrameRate;
            ScoreManager.Instance.Reset();
            PrepareGame();
        }



        void PlayerController_PlayerDied()
        {
            PreGameOver();
        }


        public void PrepareGame()
        {


            GameState = GameState.Prepare;
            // Without a pending restart, the game stays in Prepare until something else calls
            // StartGame.
            if(isRestart)
            {
                isRestart = false;
                StartGame();
            }    
           
        }

        public void StartGame()
        {
            GameState = GameState.Playing;
            if (SoundManager.Instance.background != null)
            {
                SoundManager.Instance.PlayMusic(SoundManager.Instance.background,true);
            }
        }

        public void PreGameOver()// sau khi hàm Die() của PlayerController chạy thì hàm này chạy tiếp 
        {
            GameState = GameState.PreGameOver;
            Debug.Log("Pregameover");
            if (SoundManager.Instance.background != null)
            {
                SoundManager.Instance.StopMusic();
            }
        }

        public void GameOver()
        {
            if (SoundManager.Instance.background != null)
            {
                SoundManager.Instance.StopMusic();
            }
            SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver);
            GameState = GameState.GameOver;
            GameCount++;

        }


        /// <summary>
        /// Static so it survives the scene reload that RestartGame triggers.
        /// </summary>
        static bool isRestart = false;

        public void RestartGame(float delay = 0)//Bấm vào nút này 
        {

            isRestart = true;
            StartCoroutine(CRRestartGame(delay));
        }

        private IEnumerator CRRestartGame(float delay = 0)
        {
            yield return new WaitForSeconds(delay);

         
            // Reloading by the active scene's name recreates the scene's objects, including a
            // fresh GameManager whose Start sees isRestart still set.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
