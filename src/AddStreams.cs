using UnityEngine;

public class AddStreams : MonoBehaviour
{
    public ParticleSystem myParticle;
    public float particler;
    public ParticleSystem.EmissionModule emissionModule;
    // Start is called before the first frame update
    void Start()
    {
        particler = 0;
      // The module is a handle into the particle system, so setting its rate affects the live
      // emitter.
      emissionModule = myParticle.emission;
    }

    // Update is called once per frame
    void Update()
    {
        // Ramps emission up by 0.2 per frame, reaching the 500 cap after 2500 frames.
        particler = particler + 0.2f;
        if (particler >= 500) particler = 500;
        emissionModule.rate = particler;
    }
}
