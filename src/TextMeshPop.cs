/*
 * Animates a text object from three time curves: it scales it, raises it and fades its material
 * alpha. The object is destroyed when the fade curve ends.
 */
using UnityEngine;

[AddComponentMenu("GUI/Text Event")]
[System.Serializable]
public class TextMeshPop : MonoBehaviour {
	public TextMesh textMesh;
	public AnimationCurve curveScale = AnimationCurve.Linear(0,0,1,1);
	public AnimationCurve curveFade = AnimationCurve.Linear(0,0,1,1);
	public AnimationCurve curveMoveY = AnimationCurve.Linear(0,0,1,1);
	
	private Vector3 initialScale;
	private float time = 0f;
	private float lastTime = 0f;
	private Transform transformC;
	
	
	public void Start() {
		initialScale = transform.localScale;
		
		transformC = transform;
		// Kill yourself
		
		var lastKey = curveFade.keys[curveFade.length - 1];
		// The time of the fade curve's last key sets the lifetime, so curveFade needs at least one
		// key.
		Destroy(gameObject, lastKey.time);
	}
	
	public void Update () {
		time += Time.deltaTime;
		
		transformC.localScale = initialScale * curveScale.Evaluate(time);
		// Moves by the curve's change since the last frame, so the total rise always equals
		// curveMoveY at the current time.
		transformC.Translate( new Vector3(0, curveMoveY.Evaluate(time) - curveMoveY.Evaluate(lastTime), 0) );
		var resultAlpha = curveFade.Evaluate(time);
		var color = textMesh.renderer.material.color;
		color.a = resultAlpha;
		textMesh.renderer.material.color = color;
		lastTime = time;
	}
	
	public void SetText( string text ) {
		textMesh.text = text;
	}
}
