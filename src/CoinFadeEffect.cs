using UnityEngine;
using RENROREX;

public class CoinFadeEffect : MonoBehaviour {

	private tk2dSprite m_sprite;
	private float m_time;
	private GuiTimer timer;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
