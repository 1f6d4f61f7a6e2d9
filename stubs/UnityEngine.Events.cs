// Stand-in for the Unity engine's events and scene, which can't be had here: an event is a list of calls that the
// scene wires in; the scene is every object made.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // the one scene: every object that has no parent
    public struct Scene
    {
        /// <summary>
        /// All roots here; Unity gives only this scene's.
        /// </summary>
        public GameObject[] GetRootGameObjects() => GameObject.all.FindAll(go => go.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}
