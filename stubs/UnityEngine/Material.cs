// Stand-in for Unity's Material and Shader: named properties kept for real, no shading.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        // Every shader name is taken as present: the project's shaders are not shipped.
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        // A blank material stands for one of the art's (not shipped): its unset textures are blank textures.
        readonly bool blank;
        internal Material() : this((Shader)null) { blank = true; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue; name = source.name; blank = source.blank;
            foreach (var p in source.props) props[p.Key] = p.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string name, T blank) { return props.TryGetValue(name, out object v) && v is T t ? t : blank; }

        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name)
        {
            if (blank && !props.ContainsKey(name)) props[name] = new Texture2D { name = name };
            return Get<Texture>(name, null);
        }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { props[name] = value; }
    }
}
