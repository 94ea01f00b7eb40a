/*
 * Every frame, copies the shared ModulateColor instance's color onto this renderer's material,
 * both as its main color and as _Glow_Color.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SetModulatedColor : MonoBehaviour
{

	public IEnumerator Start () 
	{
		while (true)
		{
			Color color = ModulateColor.instance.myColor;
			renderer.material.color = color;
			renderer.material.SetColor("_Glow_Color", color);
			yield return null;
		}
	}
	
	public void Main () {}
	
}
