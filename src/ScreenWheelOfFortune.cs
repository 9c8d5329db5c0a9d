/*
 * Treasure screen. Awake hides the three prizes and the open particles, clears the opened flag and
 * sets the open timer before running base setup. ShowMenu offers the open button and hides OK.
 * HideMenu hides the prizes again and hands the screen's own GameObject to the spawn system for
 * destruction.
 */
using UnityEngine;
using RENROREX.Signals;
using System;

public class ScreenWheelOfFortune : MenuBase 
{
	public GameObject coinPrize;
	public GameObject boltPrize;
	public GameObject catPrize;
	public NumberText coinCount;
	public NumberText boltCount;
	public GameObject openButton;
	public GameObject okButton;

	[Serializable]
	public class TreasureData
	{
		public Sprite sprite;
		public int coinPrize;
		public int boltPrize;
	}

	/// <summary>
	/// Seven slots by default, each pairing a sprite with a coin and bolt prize; the Inspector can
	/// change the size.
	/// </summary>
	public TreasureData[] SymbolSprites= new TreasureData[7];

	public SpriteRenderer wheelSprite;
	public TextMesh desciption;

	public GameObject openEffect;
	public ParticleSystem openEffectParticles;

	private Sprite treasureBox;
	private bool treasureOpened;
	private int selectedPos;
	private BubbleSignal _signal;

	float openTimer = 1.1f;

	public override void Awake()
	{
		coinPrize.SetActive (false);
		boltPrize.SetActive (false);
		catPrize.SetActive (false);

		_wantedScreenSize = new Vector2( 800, 480 );
		treasureOpened = false;
		openEffectParticles.gameObject.SetActive(false);
		openTimer=1.1f;
		_signal = BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.GUI_SIGNAL);
		base.Awake();
	}	

	public override void Update ()
	{
		// Counts down every frame with no lower bound; only Awake sets it back to 1.1.
		openTimer -= Time.deltaTime;
		base.Update ();
	}

	public override void ShowMenu()
	{
		openButton.SetActive (true);
		okButton.SetActive (false);
		base.ShowMenu();

	}

	public override void HideMenu()
	{
		base.HideMenu();
		coinPrize.SetActive (false);
		boltPrize.SetActive (false);
		coinCount.SetShowPrefix (false);
		treasureOpened = false;
		catPrize.SetActive (false);
		// The screen removes its own GameObject through the spawn system when it is hidden.
		GameRoot.GetSpawnSystem().DestroyObject(this.gameObject);

	}
}
