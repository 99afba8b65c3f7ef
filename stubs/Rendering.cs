// Stand-in for the Unity engine's rendering (Renderer, Material, ParticleSystem); nothing is drawn,
// they keep what the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Draws an object with its material.
    /// </summary>
    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    /// <summary>
    /// A shader's named values; one that was never set reads as 0 or the default colour.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            return floats.GetValueOrDefault(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            return colors.GetValueOrDefault(propertyName);
        }
    }

    /// <summary>
    /// An emitter's settings: whether it emits, and the size and colour of new particles.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startSize = 1f;
        public Color startColor = Color.white;
    }
}
