// The animation clips are assets, not code: this table holds which played state or parameter sends
// which message after how long, and the engine stand-in's hook sends it. Each entry was found from
// the code that plays the state and the method that only an animation can call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GamePlayer
{
    public class Clips : MonoBehaviour
    {
        struct Event { public string message, arg, target; public float delay; }

        static Event E(float delay, string message, string arg = null, string target = null)
        {
            return new Event { delay = delay, message = message, arg = arg, target = target };
        }

        /// <summary>"object/state": what the clip sends; "(enable)" is the state an Animator plays when it starts.</summary>
        static readonly Dictionary<string, Event[]> table = new Dictionary<string, Event[]>
        {
            // The customer walks in, then hands over the first item; walks out, then the next comes.
            { "Customer/showCustomer=true", new[] { E(0, "StartAnimation", "ShowCustomer", "Dialog"), E(1, "ShowCustomerItem") } },
            { "Customer/done=true", new[] { E(1.5f, "LoadNextCustomer") } },
            // The item slides along the belt, then waits for its price or the scanner.
            { "Item/anim_show_item", new[] { E(1, "StartItemEntry") } },
            { "Bag/anim_show_bag", new[] { E(0.5f, "BagVisible") } },
            { "Bag/anim_hide_bag", new[] { E(0.5f, "BagInvisible") } },
            // The help dialog and the objective dialogs.
            { "Dialog/(enable)", new[] { E(0.3f, "EndAnimation", "DialogAppeared") } },
            { "Dialog/anim_show_dlg", new[] { E(0.3f, "EndAnimation", "DialogAppeared") } },
            { "LevelObjective/(enable)", new[] { E(0.5f, "EndAnimation", "LevelObjective", "Dialog") } },
            { "LevelObjectiveAfterTutorial/(enable)", new[] { E(0.5f, "EndAnimation", "LevelObjective", "Dialog") } },
            { "DailyBonusLevelObjective/(enable)", new[] { E(0.5f, "EndAnimation", "LevelObjective", "Dialog") } },
            // The card goes into the machine, comes out after OK, and its receipt prints.
            { "CreditCard/(enable)", new[] { E(0.5f, "CardInserted") } },
            { "CreditCard/anim_card_eject", new[] { E(0.5f, "CardEjected") } },
            { "CardReceipt/(enable)", new[] { E(0.5f, "CardReceiptAppeared") } },
            { "CardContainer/(enable)", new[] { E(0.5f, "CardPlacedCheck") } },
        };

        public static void Install() { Engine.AnimationPlayed = Played; }

        static void Played(Component c, string state)
        {
            if (!c.gameObject.activeInHierarchy) return;
            Clips runner = c.gameObject.GetComponent<Clips>() ?? c.gameObject.AddComponent<Clips>();
            runner.StartCoroutine(Play(runner, c, state));
        }

        /// <summary>A clip starts on the next frame, under the name the object has then, if its animator still runs.</summary>
        static IEnumerator Play(Clips runner, Component c, string state)
        {
            yield return null;
            Event[] events;
            if (!c || (c is Behaviour b && !b.enabled) || !table.TryGetValue(c.name + "/" + state, out events)) yield break;
            foreach (Event e in events) runner.StartCoroutine(Send(c.gameObject, e));
        }

        static IEnumerator Send(GameObject from, Event e)
        {
            yield return new WaitForSeconds(e.delay);
            GameObject to = e.target == null ? from : Engine.Live().Where(g => g.name == e.target).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
            if (to != null && to) to.SendMessage(e.message, e.arg);
        }
    }
}
