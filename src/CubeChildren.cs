/*
 * Controls one child piece of a cube. While the parent's CubeInfo exists, the piece only records
 * the parent's position. Once the parent is gone, NoHealth runs once: it unparents the piece,
 * enables its collider, adds a drag-damped rigidbody and blasts the piece away from the last
 * recorded centre. It also attaches a trail and schedules destruction after 7 seconds. Every later
 * frame shrinks the piece and fades its colour and emission.
 */
using UnityEngine;

public class CubeChildren : MonoBehaviour {
	CubeInfo parentScript;
	Rigidbody CubeRigid;
	BoxCollider Col;
	Color color;
	float scale;
	float lerp;
	float colorLerp;
	float Drag = 0.5f;
	float deathForce = 1000;
	bool red;
	bool activated = true;
	string trail;
	Vector3 center;
	void Start () {
		parentScript = gameObject.GetComponentInParent<CubeInfo>();
		Col = gameObject.GetComponent<BoxCollider>();
		Col.enabled = false;
		switch (parentScript.gameObject.tag) {
			case "Enemy":
				color = new Color(100F,0F,0F);
				red = true;
				trail = "FireTrail";
				break;
			case "Friend":
				red = false;
				trail = "FireTrail";
				break;
		}
	}
	void Update () {
		if (parentScript) {
			center = parentScript.gameObject.transform.position;
		}
		// activated makes NoHealth run only on the first frame without a parent.
		if (!parentScript && activated) {
			NoHealth();
		}
		if (!parentScript) {
			lerp+= 0.25f * Time.deltaTime;
			// lerp grows 0.25 per second, so the scale falls from 0.3 to 0 over 4 seconds, while
			// brightness falls from 5 to 0 over 2 seconds.
			scale = Mathf.Lerp(0.3f,0,lerp);
			transform.localScale = new Vector3(scale,scale,scale);
			colorLerp += 0.5f * Time.deltaTime;
			colorLerp = Mathf.Clamp(colorLerp,0,1);
			Renderer renderer = gameObject.GetComponent<Renderer>();
			float bright = Mathf.Lerp(5,0,colorLerp);
			switch (red) {
				case false:
					color.g = bright;
					color.b = bright;
				break;
				case true:
				color.r = bright;
				break;
			}
			color.a = bright;
			renderer.material.SetColor("_EmissionColor", color);
			renderer.material.SetColor("_Color", color);
		}
	}
	void NoHealth() {
		activated = false;
		gameObject.transform.parent = null;
		Col.enabled = true;
		gameObject.AddComponent<Rigidbody>();
		CubeRigid = gameObject.GetComponent<Rigidbody>();
		CubeRigid.useGravity = false;
		CubeRigid.mass = 1;
		CubeRigid.drag = Drag;
		CubeRigid.angularDrag = 0;
		Col.size = new Vector3(1,1,1);
		CubeRigid.AddExplosionForce(500, center, 10);
		CubeRigid.AddTorque(new Vector3(Random.Range(0f,100f),Random.Range(0f,100f),Random.Range(0f,100f)));
		GameObject trailPrefab = Instantiate(Resources.Load("FireTrail"), gameObject.transform.position + new Vector3(0,0.3f,0), gameObject.transform.rotation) as GameObject;
		if (!red) {
			trailPrefab.GetComponent<Renderer>().material = Resources.Load("Spark") as Material;
		}
		trailPrefab.transform.parent = gameObject.transform;
		Destroy (gameObject,7);
	}
}
