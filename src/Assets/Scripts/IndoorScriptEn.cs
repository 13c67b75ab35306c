using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class IndoorScriptEn : IndoorScript {
    public IndoorScriptEn() {
    }
}
