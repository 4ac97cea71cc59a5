/*
 * Sets the renderer's shared material to queue, then shared material i to queues[i] for as many
 * entries as both arrays have.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")] // Add a menu item for this script
[RequireComponent (typeof (Renderer))]
public class SetRenderQueue : MonoBehaviour
    {
        public int[] queues;
        public int queue = 1;


        protected void Start()
        {
            // A null queues array skips everything, including queue.
            if (!GetComponent<Renderer>() || !GetComponent<Renderer>().sharedMaterial || queues==null)
                return;

            GetComponent<Renderer>().sharedMaterial.renderQueue = queue;

            for (int i = 0; i < queues.Length && i<GetComponent<Renderer>().sharedMaterials.Length; i++)
                GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
        }
    }
