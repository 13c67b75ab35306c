/*
 * On start, sets quality level 1 with expensive changes applied, then loads scene index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class InitScript : MonoBehaviour {

    public virtual void Start() {
        QualitySettings.SetQualityLevel(1, true);
        Application.LoadLevel(1);
    }

    public virtual void Main() {
    }
}
