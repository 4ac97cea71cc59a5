/*
 * Placement preview: every frame it snaps to a grid around target and takes its yaw from the UI
 * slider. CreateObj then moves obj to the preview's pose, consumes one item and registers obj with
 * BuildSaver. Awake hides the preview, the confirm button and the slider by scaling them to zero.
 * UpdateObj2 makes the preview visible by copying a prefab's mesh, scale and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Creator : MonoBehaviour {

	private float fbGridSize;
	public ItemType objtype;
	public GameObject obj;
	public Transform plrtr;
	public Transform target;

	private GameController gc;
	private float gridStep;
	private float angleStep;
	private MeshFilter meshFilter;
	private Slider slide;
	void Awake () {
		transform.localScale = new Vector3 (0, 0, 0);
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		gc.btnCreator.transform.localScale = new Vector3 (0, 0, 0);
		gc.Slider.transform.localScale = new Vector3 (0, 0, 0);
		fbGridSize = gc.fbGridSize;
		gridStep = fbGridSize*2;
		angleStep = 45;
		meshFilter = GetComponent<MeshFilter>();
		slide = GameController.Instance.Slider.GetComponent<Slider>();
	}

	/// <summary>
	/// The snap step is fbGridSize*k. With fbGridSize 0.5 and k 2 the step is 1, so a target x of
	/// 3.4 becomes 3 and 3.6 becomes 4. Only the Y angle comes from the slider.
	/// </summary>
	void UpdateObj(ItemType it, Transform tr, int k = 2)
	{
		gridStep = fbGridSize*k;
		tr.eulerAngles = new Vector3(tr.eulerAngles.x,slide.value,tr.eulerAngles.z);
		tr.position = new Vector3(Mathf.Round(target.position.x/gridStep)*gridStep,Mathf.Round(target.position.y/gridStep)*gridStep, Mathf.Round(target.position.z/gridStep)*gridStep);
	}

	public void UpdateObj2(GameObject obj)
	{
		meshFilter.mesh = obj.GetComponent<prefabmesh> ().mesh.mesh;
		transform.localScale = obj.transform.localScale;
		transform.rotation = obj.transform.rotation;
	}
	void Update () {
		UpdateObj (objtype, transform);
	}
	/// <summary>
	/// Per-type offsets. Stairs rise 0.2 and turn to the player's yaw rounded to 45-degree steps
	/// plus 90: a yaw of 100 gives round(2.22)=2, so 90+90=180. Tables rise 0.5, and BTableM rises
	/// 1.
	/// </summary>
	void TransformObj(ItemType it, Transform tr)
	{
		
		switch(it)
		{
		case ItemType.BStair:tr.position += new Vector3(0,0.2f,0); tr.rotation = Quaternion.Euler(0,Mathf.Round(plrtr.rotation.eulerAngles.y/angleStep)*angleStep+90, 0);
			break;
		case ItemType.BTable: tr.position += new Vector3(0,0.5f,0);
			break;
		case ItemType.BTableW: tr.position += new Vector3(0,0.5f,0);
			break;
		case ItemType.BTableA: tr.position += new Vector3(0,0.5f,0);
			break;
		case ItemType.BTableB: tr.position += new Vector3(0,0.5f,0);
			break;
		case ItemType.BTableS: tr.position += new Vector3(0,0.5f,0);
			break;
		case ItemType.BTableM: tr.position += new Vector3(0,1f,0);
			break;
		}
		
	}
	
	/// <summary>
	/// obj must already be the instance being placed, because it takes the preview's pose.
	/// Afterwards the preview and its controls are hidden again and objtype resets to Fists.
	/// </summary>
	public void CreateObj()
	{
		obj.transform.rotation = transform.rotation;
		obj.transform.position = transform.position;
		obj.transform.localScale = transform.localScale;
		transform.localScale = new Vector3 (0,0,0);
		GameController.Instance.ConsumeItem (objtype);
		GameController.Instance.buildsaver.AddBuild (objtype, obj.transform);
		gc.btnCreator.transform.localScale = new Vector3(0,0,0);
		gc.Slider.transform.localScale = new Vector3 (0, 0, 0);
		objtype = ItemType.Fists;
	}
}
