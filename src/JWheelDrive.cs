/*
 * Enum of three drive choices: Front, Back and All.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

    public enum JWheelDrive
    {
        Front,
        Back,
        All,
    }
