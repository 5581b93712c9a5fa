// Stand-in for the Unity engine: the UI, video, navigation, pointer, prefs and JSON parts the scripts use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // Kept in a file in the working folder, so a choice lasts to the next start.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.json";

        static Dictionary<string, string> Read() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key) => Read().GetValueOrDefault(key, "");
        /// <summary>
        /// Ints are kept as strings here, so GetInt also reads a number set with SetString. Unity
        /// keeps the two kinds apart.
        /// </summary>
        public static int GetInt(string key) => int.TryParse(GetString(key), out int i) ? i : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            // Each write goes to disk at once, while Unity writes only on Save or when the
            // application quits.
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll() => File.Delete(file);
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward the destination at its speed while enabled and not stopped.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        bool going;
        Vector3 target;

        public Vector3 destination
        {
            set { target = value; going = true; }
        }

        internal override void Tick()
        {
            if (going && !isStopped)
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
