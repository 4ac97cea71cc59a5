/*
 * Edit-mode tool that replaces a set of transforms with prefab instances at the same position and
 * rotation, parented under this object. When no list is given, Start gathers every child that has
 * a Tree component.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class ChangeObjectToPrefab : MonoBehaviour {
	
	public Transform[] objects;
	public Object prefab;
	public bool doIt;

	void Start () {
		if (objects == null || objects.Length == 0)
			objects = GetComponentsInChildren<Tree>().Select(ob => ob.GetComponent<Transform>()).ToArray();
	}

	/// <summary>
	/// Setting doIt runs one pass: each original is removed with DestroyImmediate, then the flag
	/// clears.
	/// </summary>
	void Update () {
		if (doIt) {
			for (int i = 0; i < objects.Length; i++) {
				Transform t = objects[i];
				if (t == null) continue;
				GameObject s = Instantiate(prefab, t.position, t.rotation) as GameObject;
				s.name = prefab.name;
				s.transform.parent = this.transform;
				DestroyImmediate(objects[i].gameObject);
			}
			doIt = false;
		}
	}
}
