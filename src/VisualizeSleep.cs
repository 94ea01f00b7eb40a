/// <summary>
/// In the scene view, draws a 0.2 sphere at the object: green while its rigidbody sleeps, red
/// otherwise.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Library/Physics/Visualize Sleep")]
public class VisualizeSleep : UnityEngine.MonoBehaviour
{
	public void OnDrawGizmos()
	{
		if(this.rigidbody)
		{
			UnityEngine.Gizmos.color = (this.rigidbody.IsSleeping()) ? UnityEngine.Color.green : UnityEngine.Color.red;
			UnityEngine.Gizmos.DrawSphere(this.transform.position, 0.2f);
		}
	}
}
