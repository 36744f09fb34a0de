// Stands in for Unity's audio, texture, material, font, camera, renderer and collider types: plain
// holders of the values the game sets; nothing is drawn or heard. AudioSource logs what it plays.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        // Length from the "fmt " (byte rate) and "data" chunks of a RIFF WAVE file.
        internal static AudioClip FromWav(byte[] wav)
        {
            int byteRate = 0, dataSize = 0;
            for (int pos = 12; pos + 8 <= wav.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt " && pos + 20 <= wav.Length) byteRate = BitConverter.ToInt32(wav, pos + 16);
                if (id == "data") dataSize = size;
                pos += 8 + size + (size & 1);
            }
            return new AudioClip { length = byteRate > 0 ? dataSize / (float)byteRate : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public void Play()
        {
            Debug.Log("AudioSource " + name + " plays " + (clip != null ? clip.name : "nothing") + (loop ? " (loop)" : ""));
        }

        public void Stop() { Debug.Log("AudioSource " + name + " stops"); }


        /// <summary>
        /// Only logs here and ignores volumeScale; Unity plays the clip once, with its volume
        /// scaled by volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("AudioSource " + name + " plays once " + (clip != null ? clip.name : "nothing"));
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped here; Unity's Texture2D keeps them as the texture's size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Both conversions return the point unchanged here; Unity projects it through the camera's
        /// view and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public int sortingOrder;
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }
}
