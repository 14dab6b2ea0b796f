using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class particleAttractorLinear : MonoBehaviour
{

    ParticleSystem ps;
    ParticleSystem.Particle[] m_Particles;

    public Transform target;
    public float speed = 5f;


    int numParticlesAlive;

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        if (!GetComponent<Transform>())
            GetComponent<Transform>();
    }

    void Update()
    {
        // A new buffer is allocated each frame, sized to maxParticles so that GetParticles can
        // fill every live particle.
        m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];
        numParticlesAlive = ps.GetParticles(m_Particles);
        // Time Multiplication for flexibility of changing speed
        float step = speed * Time.deltaTime;

        for (int i = 0; i < numParticlesAlive; i++)
        {
            // Clamped: when speed times deltaTime is over 1, e.g. 5 × 0.25, the particles land on
            // the target.
            m_Particles[i].position = Vector3.Lerp(m_Particles[i].position, target.position, step);
        }
        ps.SetParticles(m_Particles, numParticlesAlive);
    }
}
