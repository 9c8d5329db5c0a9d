using UnityEngine;

public class ShakeTessaRotta : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		iTween.ShakePosition (this.gameObject, new Vector3(0.1f, 0.1f, 0.0f), 1.0f);
		if (iTween.Count(this.gameObject) == 0)
		{
			Destroy (this.gameObject);
		}
	}
}
