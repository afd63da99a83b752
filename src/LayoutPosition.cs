/*
 * Serializable enum naming a layout slot: none, four sides, or middle.
 */
using System;
using UnityEngine;

namespace FitIt2D
{
    [Serializable]
    public enum LayoutPosition
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
        Middle,
    }
}
