using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class InitScript : MonoBehaviour {

    public InitScript() {
    }

    public virtual void Start() {
        QualitySettings.SetQualityLevel(1, true);
        Application.LoadLevel(1);
    }

    public virtual void Main() {
    }
}
