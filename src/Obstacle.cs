/*
 * Flashes an object's colour when something hits it, then eases back to a resting look. A
 * collision with a Laser, RedLaser, Enemy or Friend object sets active. ColorChange then blends
 * the main colour from changeColor to resetColor and paints the child renderers' emission with the
 * core colour. Once the blend reaches resetColor, LateUpdate stops it and rescales the core colour
 * and light intensity by HP / 50. Enemy and Friend read HP from CubeInfo and finish the blend in a
 * fifth of a second; Obstacle keeps 100 HP and takes a full second.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
		Color changeColor = Color.cyan;
		Color resetColor = Color.white;
		Color color;
		Color coreColor;
		Color restCore;
		float lerp;
		float resetTime;
		bool active = true;
		Renderer[] renderers;
		float HP;
		float LightIntensity;
		float restIntensity;
		void Start ()
		{
				renderers = gameObject.GetComponentsInChildren<Renderer> ();
				switch (gameObject.tag) {
				case "Friend":
						changeColor = Color.yellow;
						resetColor = Color.cyan;
						coreColor = Color.white;
						HP = gameObject.GetComponent<CubeInfo> ().HP;
						LightIntensity = gameObject.GetComponent<Light> ().intensity;
						resetTime = 5.0f;
						break;
				case "Enemy":
						changeColor = Color.yellow;
						resetColor = Color.red;
						coreColor = Color.white;
						HP = gameObject.GetComponent<CubeInfo> ().HP;
						LightIntensity = gameObject.GetComponent<Light> ().intensity;
						resetTime = 5.0f;
						break;
				case "Obstacle":
						changeColor = Color.cyan;
						resetColor = Color.white;
						coreColor = Color.white;
						HP = 100;
						resetTime = 1.0f;
						break;
				}
				restCore = coreColor;
				restIntensity = LightIntensity;
		}

		void Update ()
		{
				if (active) {
						ColorChange ();
				}
		}

		void LateUpdate ()
		{
				// The colours become equal once lerp reaches 1, since Color.Lerp clamps its
				// factor.
				if (color == resetColor && active) {
						active = false;
						lerp = 0;
						// At 25 HP the core colour and light intensity are halved; at 100 HP they
						// double.
						coreColor = restCore * (HP / 50);
						coreColor.a = 100;
						LightIntensity = restIntensity * (HP / 50);
						if (GetComponent<Light> ()) GetComponent<Light> ().intensity = LightIntensity;
				}

		}

		void OnCollisionEnter (Collision col)
		{
		if (col.gameObject.tag == "Obstacle" && gameObject.tag == "Obstacle") {
		}
				if (col.gameObject.tag == "Laser" || col.gameObject.tag == "RedLaser" || col.gameObject.tag == "Enemy" || col.gameObject.tag == "Friend") {
						active = true;
						lerp = 0;
				}
		}

		void ColorChange ()
		{
		switch (gameObject.tag) {
			case "Friend":
				HP = gameObject.GetComponent<CubeInfo> ().HP;
				break;
			case "Enemy":
				HP = gameObject.GetComponent<CubeInfo> ().HP;
				break;
			case "Obstacle":
				break;
			default:
				HP = 30;
				break;
		}
						lerp += resetTime * Time.deltaTime;
						color = Color.Lerp (changeColor, resetColor, lerp);
						for (int i=0; i<renderers.Length; i++) {
								gameObject.GetComponent<Renderer> ().material.SetColor ("_Color", color);
								gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", color);
								renderers [i].material.SetColor ("_EmissionColor", coreColor);
						}
				}
}
