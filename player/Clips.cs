// The animation clips are assets, not code: this table holds which played state or parameter sends
// which message after how long, and the engine stand-in's hook sends it.
using System.Collections.Generic;
using UnityEngine;

namespace GamePlayer
{
    public class Clips : MonoBehaviour
    {
        /// <summary>(object name or "*", state or "parameter=value") to (message, seconds, target object name or null for the same object).</summary>
        static readonly Dictionary<string, (string message, float delay, string target)> table = new Dictionary<string, (string, float, string)>
        {
        };

        public static void Install() { Engine.AnimationPlayed = Played; }

        static void Played(Component c, string state)
        {
            (string message, float delay, string target) e;
            if (!table.TryGetValue(c.name + "/" + state, out e) && !table.TryGetValue("*/" + state, out e)) return;
            Clips runner = c.gameObject.GetComponent<Clips>() ?? c.gameObject.AddComponent<Clips>();
            runner.StartCoroutine(Send(c.gameObject, e.message, e.delay, e.target));
        }

        static System.Collections.IEnumerator Send(GameObject from, string message, float delay, string target)
        {
            yield return new WaitForSeconds(delay);
            GameObject to = target == null ? from : GameObject.Find(target);
            if (to != null) to.SendMessage(message);
        }
    }
}
