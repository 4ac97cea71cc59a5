/*
 * Instantiates every listed prefab in Awake, as the scene loads.
 */
using UnityEngine;

public class InitScene : MonoBehaviour {


    public Object[] prefabs;

	// Use this for initialization
    void Awake()
    {
        foreach (Object obj in prefabs)
            Instantiate(obj);
    }
}
