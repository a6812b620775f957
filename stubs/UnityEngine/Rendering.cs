// A stand-in for the Unity engine: materials that hold colours, renderers that hand out their own
// copies of them, particle systems and animators. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        public Material()
        {
        }

        internal Material(Material source, Renderer owner)
        {
            colors = new Dictionary<string, Color>(source.colors);
            this.owner = owner;
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            colors.TryGetValue(name, out Color value);

            return value;
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];

        public Material material => materials[0];

        /// <summary>
        /// On first use the renderer takes its own copies, so changing them leaves other renderers
        /// as they were.
        /// </summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++)
                {
                    if (shared[i].owner != this)
                    {
                        shared[i] = new Material(shared[i], this);
                    }
                }

                return (Material[])shared.Clone();
            }
            set => shared = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        Color color;

        public MainModule main => new MainModule(this);

        /// <summary>
        /// A handle whose changes reach its particle system.
        /// </summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    /// <summary>
    /// Holds parameters; one looping clip calls a function by name while a bool is true.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        string clipBool;
        float clipLength;
        string clipFunction;
        float clipTime;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        /// <summary>
        /// The trigger stays set, as nothing here consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        /// <summary>
        /// Stand-in only: while whileBool is true, a clip of length seconds loops and calls function
        /// on this object's scripts once in each loop, as an animation event would.
        /// </summary>
        public void SetClip(string whileBool, float length, string function)
        {
            clipBool = whileBool;
            clipLength = length;
            clipFunction = function;
        }

        /// <summary>
        /// Plays the clip on; gives the function to call when a loop ends, else null.
        /// </summary>
        internal string Play(float deltaTime)
        {
            if (clipFunction == null || !GetBool(clipBool))
            {
                clipTime = 0;
                return null;
            }

            clipTime += deltaTime;

            if (clipTime < clipLength)
            {
                return null;
            }

            clipTime -= clipLength;
            return clipFunction;
        }
    }
}
