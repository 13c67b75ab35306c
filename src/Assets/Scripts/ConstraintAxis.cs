using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public enum ConstraintAxis {
    X,
    Y,
    Z,
}
