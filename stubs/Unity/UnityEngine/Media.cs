// Stand-in for Unity's animation, sound, text, texture and web types (UnityEngine): state is kept, nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime, length;
    }

    public class Animator : Behaviour
    {
        public string state = "idle";
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        float entered;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.ContainsKey(name) ? Convert.ToSingle(parameters[name]) : 0; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName.Replace("Base Layer.", "");
            entered = Time.time - normalizedTime;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // normalizedTime here counts seconds since Play, and length is always 1. Unity gives
            // the fraction of the state played and the clip's real length.
            return new AnimatorStateInfo { fullPathHash = StringToHash("Base Layer." + state), normalizedTime = Time.time - entered, length = 1 };
        }
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name) h = h * 31 + c;
            return h;
        }
    }

    public class Animation : Behaviour
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        float played = -1;
        /// <summary>
        /// The source reports playing for one second after Play, whatever the clip. Unity plays for
        /// the clip's length.
        /// </summary>
        public bool isPlaying { get { return played >= 0 && Time.time - played < 1; } }
        public void Play() { played = Time.time; }
    }

    public class AudioListener : Behaviour
    {
        static float level = 1;
        public static float volume
        {
            get { return level; }
            set
            {
                if (value != level) Console.WriteLine("AudioListener.volume " + value);
                level = value;
            }
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class MeshRenderer : Component
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class WWW
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        Task<byte[]> task;
        public WWW(string url)
        {
            this.url = url;
            task = client.GetByteArrayAsync(url);
        }
        internal void wait()
        {
            try { task.Wait(); }
            catch (AggregateException) { }
        }
        public string error { get { wait(); return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
        public string text { get { return error == null ? Encoding.UTF8.GetString(task.Result) : ""; } }
        /// <summary>
        /// No image is decoded; the texture only carries the URL as its name.
        /// </summary>
        public Texture2D texture { get { return new Texture2D { name = error == null ? url : "" }; } }
    }
}
