/*
 * Once re-enabled, spins the object about its local z axis at _Speed degrees per second.
 */
using UnityEngine;

public class RotateZAxis : MonoBehaviour {
    public float _Speed = 20;

    private void Start() {
        gameObject.SetActive(false);
    }
    private void Update() {
        transform.Rotate(Vector3.forward, _Speed * Time.deltaTime);
    }
}
