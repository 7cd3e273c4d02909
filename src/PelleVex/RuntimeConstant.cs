/*
 * Captures the screen size once, when the class is first initialized.
 */
using UnityEngine;

namespace PelleVex
{
    public static class RuntimeConstant
    {
        public static readonly float STANDARD_SCREEN_WIDTH = Screen.width;
        public static readonly float STANDARD_SCREEN_HEIGHT = Screen.height;
    }
}
