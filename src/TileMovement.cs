using System;
using System.Collections;
using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// Slides a movable tile toward the centre. Left groups slide toward +x, right toward -x, top
    /// toward -y and bottom toward +y; after GridSize steps a side cell stands on the same cell of
    /// the centre.
    /// </summary>
    public class TileMovement : MonoBehaviour
    {
        public enum MoveType
        {
            Success,
            Fail
        }

        public float MoveTime { get; set; }
        public GameObject DeathEffect { get; set; }
        public Color successColor;

        [SerializeField]
        private float deathEffectLifeTime = 1;

        private Tile tile;

        protected virtual void Awake()
        {
            tile = GetComponent<Tile>();
        }

        private IntVector2 Direction
        {
            get
            {
                switch (tile.LayoutPosition)
                {
                    case LayoutPosition.Left:
                        return new IntVector2(1, 0);
                    case LayoutPosition.Right:
                        return new IntVector2(-1, 0);
                    case LayoutPosition.Top:
                        return new IntVector2(0, -1);
                    case LayoutPosition.Bottom:
                        return new IntVector2(0, 1);
                    default:
                        throw new ArgumentException("Unexpected LayoutPosition: " + tile.LayoutPosition);
                }
            }
        }

        public bool CanEnterMiddleLayout(int moveSteps, int gridSizeMaxIndex)
        {
            var coordinate = GetNewCoordinateWihMoveSteps(moveSteps, 0, gridSizeMaxIndex + 1);
            return coordinate.x >= 0 && coordinate.x <= gridSizeMaxIndex &&
                   coordinate.y >= 0 && coordinate.y <= gridSizeMaxIndex;
        }

        /// <summary>
        /// The centre cell that this tile would stand on after moveSteps steps.
        /// </summary>
        public IntVector2 GetNewCoordinateWihMoveSteps(int moveSteps, int middleLayoutStepDistance, int gridSize)
        {
            var direction = Direction;
            return new IntVector2(tile.Coordinate.x + direction.x * (moveSteps - gridSize),
                tile.Coordinate.y + direction.y * (moveSteps - gridSize));
        }

        public void Move(int moveSteps, float tileSize, MoveType moveType, int gridSize)
        {
            var direction = Direction;
            var target = transform.position + new Vector3(direction.x, direction.y, 0) * (moveSteps * tileSize);
            StartCoroutine(MoveTo(target, moveType));
        }

        private IEnumerator MoveTo(Vector3 target, MoveType moveType)
        {
            var start = transform.position;
            for (float time = 0; time < MoveTime; time += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(start, target, time / MoveTime);
                yield return null;
            }

            transform.position = target;
            if (moveType == MoveType.Success)
            {
                GetComponent<SpriteRenderer>().color = successColor;
                yield break;
            }

            // A tile of a failed move bursts into the skin's death effect.
            Destroy(Instantiate(DeathEffect, transform.position, Quaternion.identity), deathEffectLifeTime);
            Destroy(gameObject);
        }
    }
}
