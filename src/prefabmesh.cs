/*
 * Holds a MeshFilter reference for other code; no behaviour.
 */
using UnityEngine;

public class prefabmesh : MonoBehaviour {

	public MeshFilter mesh;
}
