/*
 * Editor-time helper driven by two inspector switches. Setting oneshot or boxadd makes the next
 * Update, which also runs in edit mode, collect every Transform under this object, with the object
 * itself at index 0. It then acts on those named Name2destroy and clears the switch, so each pass
 * runs only once.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class countobject : MonoBehaviour {

    //transform for get remove index
    public Transform [] prefab;
    //destroy childs list
    public List<GameObject> destroylist;
    //for counting childs
    public int count;
    //oneshot destroy
    public bool oneshot;
    //oneshot boxing
    public bool boxadd;
    //is trigger
    public bool IsTrigger;
    public string Name2destroy;
    //boxsize and holder
    public Vector3 boxsize; public Vector3 height;

    private void Update() {
        DestroyNamed(); AddBoxColliders();
    }

    void DestroyNamed() {
        if (oneshot) {
            prefab = gameObject.GetComponentsInChildren<Transform>();
            count = prefab.Length;
            for (int i=0;i<count;i++) {
                // Only matches at hierarchy indices 1, 5, 9 and so on are removed, so about one
                // listed entry in four is eligible.
                if (prefab[i].gameObject.name == Name2destroy && i%4==1) 
                {
                    DestroyImmediate(prefab[i].gameObject);
                }
            }
            oneshot = false;
        }
    }

    void AddBoxColliders() {
        if (boxadd) {
            prefab = gameObject.GetComponentsInChildren<Transform>();
            count = prefab.Length;
            for (int i = 0; i < count; i++) {
                if (prefab[i].gameObject.name == Name2destroy) {
                    if (!prefab[i].gameObject.GetComponent<BoxCollider>()) {
                        prefab[i].gameObject.AddComponent<BoxCollider>();
                    }
                    // Existing colliders are updated as well, so running it again with a new
                    // boxsize or height resizes them.
                    prefab[i].gameObject.GetComponent<BoxCollider>().isTrigger = IsTrigger;
                    prefab[i].gameObject.GetComponent<BoxCollider>().size = boxsize;
                    prefab[i].gameObject.GetComponent<BoxCollider>().center = height;
                }
            }
            boxadd = false;
        }
    }
}
