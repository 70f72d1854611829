using UnityEngine;

/// <summary>
/// Restarts the system whenever it stops, keeping non-looping effects visible.
/// </summary>
public class ParticleSystemUtilities : MonoBehaviour
{
    private ParticleSystem _ParticleSystem;
    public bool _ReplayIfFinished = true;

    // Start is called before the first frame update
    void Start()
    {
        _ParticleSystem = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if(_ReplayIfFinished && !_ParticleSystem.isPlaying) _ParticleSystem.Play();
    }
}
