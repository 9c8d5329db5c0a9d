/*
 * Shows a challenge stage's name, description, distance and tries before it starts.
 * UpdateStageDetails rewrites the texts only when the stage or its stored record differs from what
 * was last shown, applying each text's parameters after its label is set.
 */
using UnityEngine;
using RENROREX.Signals;
using System;



public class ScreenStageStartChallenge : MenuBase
{

	public TextMesh	textDescription;
	public TextMesh	textStageName;

	public TextMesh textDistance;
	public TextMesh textRetries;
	public TextMesh textDistanceValue;
	public TextMesh textRetriesValue;

	public TextMeshParameters textStageNameParams;
	public TextMeshParameters textRetriesParams;
	public TextMeshParameters textDistanceParams;
	public TextMeshParameters textDescriptionParams;
		
    public GameObject flyButton;
    public GameObject highscoreButton;

	public tk2dSpriteAnimator googlePlayAndGC;

	public GameObject buttonControls;
	
	private BubbleSignal _signal;
	private string		currentStage;
	private Statistics.StageRecord		shownRecord;
	private int     tries;


	public override void Awake()
	{
		base.Awake();

		_wantedScreenSize = new Vector2( 800, 480 );
	}
    
	public override void ShowMenu()
	{
		base.ShowMenu();
    }

	public void UpdateStageDetails( string stageID )
	{
		Statistics.StageRecord	record	= GameRoot.GetPlayerData().GetStageRecord( stageID );

		// Unchanged stage and record leave every text as it was.
		if ( stageID != currentStage || !record.Equals( shownRecord ) )
		{
			currentStage			= stageID;
			shownRecord			= record;


			textStageName.text       = Localization.Get(currentStage + "_NAME");
			textDescription.text     = Localization.Get(currentStage + "_DESC");

			textDistance.text        = Localization.Get("MENU_DISTANCE");
			textRetries.text         = Localization.Get("MENU_TRIES");

			textStageNameParams.ApplyToTextMesh(textStageName,false);
			textRetriesParams.ApplyToTextMesh(textRetries,false);
			textDistanceParams.ApplyToTextMesh(textDistance,false);
			textDescriptionParams.ApplyToTextMesh(textDescription,false);

			// Distance is truncated to whole metres, so 87.9 shows as 87m, and the record's crash
			// count is shown as the number of tries.
			textDistanceValue.text   = ((int)record.distance) + "m";
			textRetriesValue.text    = record.crashes.ToString();

			// For Turkish, each # in the description becomes a line break; this happens after the
			// description's parameters were applied.
			if(LanguageHelper.isTurkish)
			{
				textDescription.text = textDescription.text.Replace("#","\n");
			}
		}
	}
	
	public override void HideMenu()
	{
		base.HideMenu();
	}

	static Action<bool> loginDelegate;
	private static void OnLogin(bool authenticated)
	{
	}
}
