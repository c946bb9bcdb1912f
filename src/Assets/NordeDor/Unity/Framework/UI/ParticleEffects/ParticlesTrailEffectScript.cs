/*
 * Wraps the four particle systems of a trail behind one object: base, glow, noise and shards. Play
 * and Stop start or stop all four and also switch emission for the base and noise systems. The
 * setters adjust one system each and return this for chaining, e.g.
 * SetColor(c).AdjustSize(s).Play(). Most setters affect particles emitted later, while
 * SetLookingDirection also rotates glow particles that are already alive.
 */
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI.ParticleEffects
{
    public class ParticlesTrailEffectScript : MonoBehaviour
    {
        public ParticleSystem _BaseTrailParticles;
        public ParticleSystem _GlowParticles;
        public ParticleSystem _NoiseTrailParticles;
        public ParticleSystem _ShardsParticles;

        public void Play()
        {
            this._BaseTrailParticles.Play();
            this._GlowParticles.Play();
            this._NoiseTrailParticles.Play();
            this._ShardsParticles.Play();

            // Stop turns emission off for these two systems, so Play must turn it back on. Module
            // structs write through to the system, so no assignment back is needed.
            var emission = this._BaseTrailParticles.emission;
            emission.enabled = true;
            var emission2 = this._NoiseTrailParticles.emission;
            emission2.enabled = true;
        }

        public void Stop()
        {
            this._BaseTrailParticles.Stop();
            this._GlowParticles.Stop();
            this._NoiseTrailParticles.Stop();
            this._ShardsParticles.Stop();

            // After Stop, EnableBaseTrail(true) or EnableNoiseTrail(true) plays those systems with
            // emission still off, so they emit nothing until Play runs.
            var emission = this._BaseTrailParticles.emission;
            emission.enabled = false;
            var emission2 = this._NoiseTrailParticles.emission;
            emission2.enabled = false;
        }

        public ParticlesTrailEffectScript SetColor(Color color)
        {
            var main = this._BaseTrailParticles.main;
            // Only the base trail's start color changes; glow, noise and shards keep theirs.
            main.startColor = new ParticleSystem.MinMaxGradient(color);
            return this;
        }

        public ParticlesTrailEffectScript SetSprite(Sprite image)
        {
            // The glow system must carry a ParticleSystemAdvanced component. It receives the
            // sprite's texture, and Refresh is called to apply it.
            var glow = this._GlowParticles.GetComponent<ParticleSystemAdvanced>();
            glow._Texture = image.texture;
            glow.Refresh();
            return this;
        }

        public ParticlesTrailEffectScript SetLookingDirection(Vector3 direction)
        {
            // Vector3.Angle gives the unsigned angle 0–180 from straight down. The sign comes from
            // the side of the down direction the vector falls on, measured against
            // transform.forward, and Mathf.Sign(0) counts as +1.
            float angle = Vector3.Angle(Vector3.down, direction.normalized);
            float sign = Mathf.Sign(Vector3.Dot(transform.forward, Vector3.Cross(Vector3.down, direction.normalized)));
            float signed_angle = angle * sign;
            // Shifting by 180 and taking % 360 lands in [0, 360). For example, direction (1,0,0)
            // on an unrotated transform gives angle 90, a cross product of (0,0,1), sign +1 and a
            // wind angle of 270.
            float wind_angle = (signed_angle + 180) % 360;

            var main = this._GlowParticles.main;

            Log.Debug(wind_angle);
            // startRotation takes radians, hence Deg2Rad, while Particle.rotation below takes
            // degrees.
            main.startRotation = new ParticleSystem.MinMaxCurve(wind_angle * Mathf.Deg2Rad);

            // Live glow particles are copied out, given the new rotation and written back, so
            // existing particles turn at once.
            var particles = new ParticleSystem.Particle[_GlowParticles.particleCount];
            this._GlowParticles.GetParticles(particles);
            for (int i = 0; i < this._GlowParticles.particleCount; i++)
            {
                particles[i].rotation = wind_angle;
            }
            this._GlowParticles.SetParticles(particles, particles.Length);
            return this;
        }

        public ParticlesTrailEffectScript AdjustLenght(float lenght)
        {
            var main = this._BaseTrailParticles.main;
            // startLifetime is in seconds and applies to base particles emitted from now on.
            main.startLifetime = lenght;
            return this;
        }

        public ParticlesTrailEffectScript AdjustSize(float size)
        {
            var main = this._BaseTrailParticles.main;
            main.startSize = size;
            return this;
        }

        public ParticlesTrailEffectScript NoiseTrailEmmision(int emmision)
        {
            var emission = this._NoiseTrailParticles.emission;
            // Sets the number of noise particles emitted per unit of distance travelled.
            emission.rateOverDistance = emmision;
            return this;
        }

        public ParticlesTrailEffectScript EnableNoiseTrail(bool enabled)
        {
            // Only starts or stops the system; the emission state set by Play or Stop is left as
            // it is.
            if (enabled)
            {
                this._NoiseTrailParticles.Play();
            }
            else
            {
                this._NoiseTrailParticles.Stop();
            }
            return this;
        }

        public ParticlesTrailEffectScript EnableBaseTrail(bool enabled)
        {
            if (enabled)
            {
                this._BaseTrailParticles.Play();
            }
            else
            {
                this._BaseTrailParticles.Stop();
            }
            return this;
        }

        public ParticlesTrailEffectScript EnableShards(bool enabled)
        {
            if (enabled)
            {
                this._ShardsParticles.Play();
            }
            else
            {
                this._ShardsParticles.Stop();
            }
            return this;
        }

        public ParticlesTrailEffectScript  SetRenderOrder(int order)
        {
            // All four renderers get the same sorting order, and each system must have a Renderer
            // component.
            this._NoiseTrailParticles.GetComponent<Renderer>().sortingOrder = order;
            this._BaseTrailParticles.GetComponent<Renderer>().sortingOrder = order;
            this._GlowParticles.GetComponent<Renderer>().sortingOrder = order;
            this._ShardsParticles.GetComponent<Renderer>().sortingOrder = order;
            return this;
        }
    }
}
