/*
 * Emits a one-shot burst of 200 particles in particleColor whenever another script raises the
 * static emitParticles. Once the player is dead, it disables its own collider. Start runs the
 * system at size zero, so nothing shows until a burst.
 */
using UnityEngine;

public class PortalParticlesOnPlayer : MonoBehaviour
{
    private ParticleSystem ps;
    public static bool emitParticles;
    public static Color particleColor;

    private int times;

    // Use this for initialization
    void Start()
    {
        emitParticles = false;
        ps = GetComponent<ParticleSystem>();
        particleColor = Color.white;
        ps.startSize = 0;
        ps.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (emitParticles)
        {
            ps.startSize = 0.1f;
            ps.startColor = particleColor;
            ps.Emit(200);
            // Cleared right after emitting, so each raise gives exactly one burst.
            emitParticles = false;
        }

        if (PlayerBehaviour.dead) 
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
