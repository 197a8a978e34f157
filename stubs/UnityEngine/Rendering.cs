// Stand-in for Unity's Scriptable Render Pipeline and URP post-processing: a volume profile of the
// overrides the host adds, their parameters and the pipeline asset's render scale; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public class VolumeParameter<T>
    {
        public T value;
        public bool overrideState;
        public VolumeParameter(T value) { this.value = value; }
        public void Override(T x) { overrideState = true; value = x; }
        public static implicit operator T(VolumeParameter<T> p) => p.value;
    }

    public class FloatParameter : VolumeParameter<float> { public FloatParameter(float v) : base(v) { } }
    /// <summary>
    /// Takes no minimum or maximum and never clamps, unlike Unity's ClampedFloatParameter, which is
    /// built with bounds and keeps its value inside them.
    /// </summary>
    public class ClampedFloatParameter : FloatParameter { public ClampedFloatParameter(float v) : base(v) { } }
    public class MinFloatParameter : FloatParameter { public MinFloatParameter(float v) : base(v) { } }

    public class VolumeComponent : ScriptableObject { public bool active = true; }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public T Add<T>() where T : VolumeComponent, new() { var c = new T(); components.Add(c); return c; }
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour { public VolumeProfile profile = ScriptableObject.CreateInstance<VolumeProfile>(); }

    public class RenderPipelineAsset : ScriptableObject { }

    public static class GraphicsSettings { public static RenderPipelineAsset renderPipelineAsset; }
}

namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset : RenderPipelineAsset { public float renderScale = 1f; }
    public class Bloom : VolumeComponent { public MinFloatParameter intensity = new MinFloatParameter(0f); }
    public class LensDistortion : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(0f); }
    public class ChromaticAberration : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(0f); }
    public class Vignette : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(0f); }
    public class ColorAdjustments : VolumeComponent { public ClampedFloatParameter hueShift = new ClampedFloatParameter(0f); }
}
