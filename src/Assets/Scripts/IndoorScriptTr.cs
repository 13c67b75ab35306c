using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class IndoorScriptTr : IndoorScript {
    public IndoorScriptTr() {
    }
}
