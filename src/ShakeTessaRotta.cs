using UnityEngine;

public class ShakeTessaRotta : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ShakePosition (this.gameObject, new Vector3(0.1f, 0.1f, 0.0f), 1.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The object destroys itself once no tweens remain on it, which is after the one-second
		// shake.
		if (iTween.Count(this.gameObject) == 0)
		{
			Destroy (this.gameObject);
		}
	}
}
