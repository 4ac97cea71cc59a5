/*
 * Keeps a set of buttons visible while any watched menu is open. Start attaches a ShowHideEvents
 * component to each menu, and that component raises the static Callback with true on enable and
 * false on disable. Every enabled ShowHide subscribes to the same Callback, so one instance's menu
 * also reaches the Listener of every other instance. Any true event shows the buttons, but a false
 * event hides them only when none of this instance's menus is active.
 */
using System;
using System.Linq;
using UnityEngine;

namespace MivoNor
{
    public class ShowHide : MonoBehaviour
    {
        /// <summary>
        /// Callback when one of the menus was changed
        /// </summary>
        static Action<bool> Callback;
        public GameObject[] menu;
        public GameObject btn1;
        public GameObject btn2;
        public GameObject[] btnN;

        static Predicate<GameObject> ds;

        void Listener(bool state) {
            if (state) {
                if (btn1 != null)
                {
                    btn1.SetActive(true);
                }
                if (btn2 != null)
                {
                    btn2.SetActive(true);
                }
                if (btnN != null)
                {
                    foreach (var item in btnN)
                    {
                        if (item != null)
                        {
                            item.SetActive(true);
                        }
                    }
                }
            }
            else {
                // Closing one of two open menus leaves the buttons shown; null menu entries are
                // skipped.
                if (menu.ToList().FindIndex(go => go != null && go.activeInHierarchy) == -1)
                {
                    if (btn1 != null)
                    {
                        btn1.SetActive(false);
                    }
                    if (btn2 != null)
                    {
                        btn2.SetActive(false);
                    }
                    if (btnN != null)
                    {
                        foreach (var item in btnN)
                        {
                            if (item != null)
                            {
                                item.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        void OnEnable()
        {
            // Because it subscribes only while enabled, a disabled ShowHide ignores menu changes
            // until it is enabled again.
            Callback += Listener;
        }

        void OnDisable()
        {
            Callback -= Listener;
        }

        void Start() {
            bool state = false;
            for (int i=0;i<menu.Length;i++) {
                if (menu[i] == null)
                {
                    continue;
                }
                // Adding the component to an active menu runs its OnEnable at once, which raises
                // Callback(true) before the buttons are set below.
                menu [i].AddComponent<ShowHideEvents> ();
                if (menu [i].activeInHierarchy) {
                    state = true;
                }
            }
            // The buttons then take the combined state: shown if any menu is active, hidden if
            // none is.
            if (btn1 != null)
            {
                btn1.SetActive(state);
            }
            if (btn2 != null)
            {
                btn2.SetActive(state);
            }
            if (btnN != null)
            {
                foreach (var item in btnN)
                {
                    if (item != null)
                    {
                        item.SetActive(state);
                    }
                }
            }
        }

        class ShowHideEvents : MonoBehaviour
        {
            void OnEnable()
            {
                if (Callback != null)
                {
                    Callback(true);
                }
            }

            void OnDisable()
            {
                if (Callback != null)
                {
                    Callback(false);
                }
            }
        }
    }
}
