/*
 * Holds the board's collaborating components and their tuning values, all set in the Inspector,
 * and exposes each through a read-only property so other scripts read one shared configuration.
 * Only GameOverDelayTime is computed; every other property returns its serialized field unchanged.
 * The computed delay reads Board.GridSize each time it is queried, so the board reference must be
 * assigned first.
 */
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0649

namespace FitIt2D
{
    public class BoardSetting : MonoBehaviour
    {
        [Header("Scripts' reference")]
        [SerializeField]
        private Board board;

        [SerializeField]
        private BoardLevelHandler boardLevelHandler;

        [SerializeField]
        private BoardMovement boardMovement;

        [SerializeField]
        private BoardSizeUpdater boardSizeUpdater;

        [SerializeField]
        private BoardSpawner boardSpawner;

        [Header("SizeUpdater's setting")]
        [SerializeField]
        private float bottomSpace;

        [SerializeField]
        private float sideSpace;

        [Header("LevelHandler's setting")]
        [SerializeField]
        private List<BoardLevel> boardLevels; // List of boards for a player to tap on

        /// <summary>
        /// The Range attributes limit only values entered in the Inspector, here to 0–5 seconds;
        /// nothing in this class clamps values set another way.
        /// </summary>
        [SerializeField, Range(0, 5)]
        private float nextBoardRequestDelayTime; // Delay time to handle the next level

        [SerializeField, Range(0, 5)]
        private float gameOverDelayTime; // Delay time after losing a board (game over)

        [Header("Spawner's setting")]
        [SerializeField]
        private Transform inputTilesHolder;

        [SerializeField]
        private Transform movableTilesHolder;

        [SerializeField]
        private Tile inputTilePrefab;

        [SerializeField]
        private Tile movableTilePrefab;

        [SerializeField, Range(0, 1)]
        private float spawnDelayTime; // Delay time between each spawn

        [SerializeField, Range(0, 1)]
        private float destroyDelayTime; // Delay time between each movableTile

        [Header("Movement's setting")]
        [SerializeField, Range(.1f, 2)]
        private float moveTime; // Number of time that a movableTile needs to move

        [SerializeField, Range(0, 1)]
        private float moveDelayTime; // Delay time between each tile moving out the screen

        public BoardSpawner BoardSpawner
        {
            get { return boardSpawner; }
        }

        public BoardSizeUpdater BoardSizeUpdater
        {
            get { return boardSizeUpdater; }
        }

        public BoardMovement BoardMovement
        {
            get { return boardMovement; }
        }

        public BoardLevelHandler BoardLevelHandler
        {
            get { return boardLevelHandler; }
        }

        public Board Board
        {
            get { return board; }
        }

        public float BottomSpace
        {
            get { return bottomSpace; }
        }

        public float SideSpace
        {
            get { return sideSpace; }
        }

        /// <summary>
        /// Returns the serialized list itself, so a caller that edits it changes this shared
        /// configuration.
        /// </summary>
        public List<BoardLevel> BoardLevels
        {
            get { return boardLevels; }
        }

        public float NextBoardRequestDelayTime
        {
            get { return nextBoardRequestDelayTime; }
        }

        /// <summary>
        /// Automatically calculate the "GameOverDelayTime" depends on the board grid size
        /// </summary>
        public float GameOverDelayTime
        {
            // Adds one spawn delay for each gap between GridSize squared spawns to the base delay.
            // For example, base 1, spawnDelayTime 0.1 and GridSize 3 give 1 + 0.1 × (9 − 1) = 1.8
            // seconds.
            get { return gameOverDelayTime + spawnDelayTime * (board.GridSize * board.GridSize - 1); }
        }

        public Transform InputTilesHolder
        {
            get { return inputTilesHolder; }
        }

        public Transform MovableTilesHolder
        {
            get { return movableTilesHolder; }
        }

        public Tile InputTilePrefab
        {
            get { return inputTilePrefab; }
        }

        public Tile MovableTilePrefab
        {
            get { return movableTilePrefab; }
        }

        public float SpawnDelayTime
        {
            get { return spawnDelayTime; }
        }

        public float DestroyDelayTime
        {
            get { return destroyDelayTime; }
        }

        public float MoveTime
        {
            get { return moveTime; }
        }

        public float MoveDelayTime
        {
            get { return moveDelayTime; }
        }
    }
}
