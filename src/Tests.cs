/*
 * Debug helper: pressing Space logs every keyframe of the start-lifetime curve of the
 * ParticleSystem on the same GameObject.
 */
using UnityEngine;

public class Tests : MonoBehaviour {
	
    private void Start() {
        
    }
    private void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            LogKeys();
        }
    }

    private void LogKeys() {
        // GetComponent needs a ParticleSystem on this GameObject, or reading .main fails.
        ParticleSystem.MainModule modual = GetComponent<ParticleSystem>().main;
        // Only the curve field is read; constant start lifetimes have no curve and log nothing.
        if (modual.startLifetime.curve == null) return;
        foreach(Keyframe key in modual.startLifetime.curve.keys) {
            LogKey(key);
        }
    }
    private void LogKey(Keyframe key) {
        // Each key is written twice in one message: first as a comma list of time, value, tangents
        // and weights, then as labelled lines that also add weightedMode.
        Debug.Log(key.time.ToString() + ", " + key.value.ToString() + ", " + key.inTangent.ToString() + ", " + key.outTangent.ToString() + ", " + key.inWeight.ToString() + ", " + key.outWeight.ToString() + 
            " \ntime: "        + key.time.ToString() + 
            "\nvalue: "       + key.value.ToString() + 
            "\ninTangent: "   + key.inTangent.ToString() +
            "\noutTangent: "  + key.outTangent.ToString() + 
            "\ninWeight: "    + key.inWeight.ToString() + 
            "\noutWeight: "   + key.outWeight.ToString() + 
            "\nweightedMode: "+ key.weightedMode.ToString() + 
            "\n\n"
        );
    }
}
