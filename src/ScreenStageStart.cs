/*
 * Shows a stage's details before it starts: name, best distance or progress, crashes, coins, the
 * three star goals, record boxes, earned stars and difficulty. UpdateStageDetails rebuilds these
 * only when the stage or its stored record changed since the last call, while the star frames and
 * colours are set on every call. While the screen is visible it also follows localization reloads:
 * ShowMenu adds the callback and HideMenu removes it. OnLocalizationReloaded then rewrites the
 * name and star labels for the stage last passed to UpdateStageDetails.
 */
using UnityEngine;
using RENROREX.Signals;
using System;


public class ScreenStageStart : MenuBase
{
	private static int LastFrame = 0;
	
	public TextMesh textStageName;
	public TextMesh textDistance;
	public TextMesh textCrashes;
	public TextMesh textCheckpoints;
	public TextMesh textCoins;
	public Renderer recordBoxDistance;
	public Renderer recordBoxCrashes;	
	
	public TextMesh textStar1;
	public TextMesh textStar2;
	public TextMesh textStar3;
	
	private static string STR_NOT_COMPLETED = null;
	
	public TextMeshParameters textStageNameParams;
	public TextMeshParameters textStar1Params;
	public TextMeshParameters textStar2Params;
	public TextMeshParameters textStar3Params;
	public TextMeshParameters textDistanceParams;
	public TextMeshParameters textCrashesParams;

	
	public tk2dSpriteAnimator animStar1;
	public tk2dSpriteAnimator animStar2;
	public tk2dSpriteAnimator animStar3;

    public tk2dSpriteAnimator difficulty;

    public GameObject flyButton;
    public GameObject highscoreButton;
	
	public BubbleSignal _signal;
	/// <summary>
	/// Stage and record last drawn; UpdateStageDetails compares against them and
	/// OnLocalizationReloaded reads the stage.
	/// </summary>
	private string		currentStage;
	private Statistics.StageRecord		shownRecord;

	public override void Awake()
	{
		base.Awake();

		_wantedScreenSize = new Vector2( 800, 480 );
	}

    public override void ShowMenu()
    {
        base.ShowMenu();

        // Added on every show and removed in HideMenu, so a language change relabels the screen
        // only while it is visible.
        Localization.AddOnLocalizationReloadCallback(OnLocalizationReloaded);

    }

    private void OnLocalizationReloaded(LocalizationReloaded reloaded)
    {
		// Unity's == reports a destroyed component as null, so a callback that still reaches a
		// destroyed screen returns before touching its text meshes.
		if (this == null) {
			return;
		}


        // multilanguage support..
        textStageName.text = Localization.Get(currentStage + "_NAME");
        // Relabels from currentStage, so UpdateStageDetails must have run first. The star labels
        // use the same keys and numbers as UpdateStageDetails, now in the new language.
        StageInfo info = GameRoot.GetStageInfo(currentStage);
        if (info.count_distance)
        {
            textStar1.text = Localization.Get("STAGE_STAR1_DISTANCE").Replace("#", ((int)GameRoot.GetStageInfo(currentStage).GetStarRequirement(0).distance).ToString() + "m");
            textStar2.text = Localization.Get("STAGE_STAR2_DISTANCE").Replace("#", ((int)GameRoot.GetStageInfo(currentStage).GetStarRequirement(1).distance).ToString() + "m");
            textStar3.text = Localization.Get("STAGE_STAR3_DISTANCE").Replace("#", ((int)GameRoot.GetStageInfo(currentStage).GetStarRequirement(2).distance).ToString() + "m");
        }
        else
        {
            textStar1.text = Localization.Get("STAGE_STAR1_PROGRESS" + info.goal_id).Replace("#", ((int)info.GetStarRequirement(0).progress).ToString());
            textStar2.text = Localization.Get("STAGE_STAR2_PROGRESS" + info.goal_id).Replace("#", ((int)info.GetStarRequirement(1).progress).ToString());
            textStar3.text = Localization.Get("STAGE_STAR3_PROGRESS" + info.goal_id).Replace("#", ((int)info.GetStarRequirement(2).progress).ToString());
        }


    }

	public void UpdateStageDetails( string stageID )
	{
		Statistics.StageRecord	record	= GameRoot.GetPlayerData().GetStageRecord( stageID );

		// An equal stage and record skip the text rebuild and go straight to the star block below.
		if ( stageID != currentStage || !record.Equals( shownRecord ) )
		{
			currentStage			= stageID;
			shownRecord			= record;

			StageInfo		info	= GameRoot.GetStageInfo( currentStage );
			
			textStageName.text      = Localization.Get(currentStage + "_NAME");

            // Distance stages show metres truncated to an integer, so 87.9 becomes 87m. Other
            // stages replace the # in their goal's STAGE_PROGRESS_ text with the truncated best
            // progress.
            if (info.count_distance)
            {
                textDistance.text = ((int)record.distance).ToString() + "m";
            }
            else
            {
                textDistance.text = Localization.Get("STAGE_PROGRESS_" + info.goal_id).Replace("#", ((int)record.bestProgress).ToString());
            }


			textCrashes.text        = record.crashes.ToString();
			textCoins.text 			= record.coinsCollected.ToString();	

			if(Debug.isDebugBuild)
				Debug.Log ("texts updated");


			// Star goals 0 to 2 are written in metres for distance stages and as progress text for
			// the stage's goal otherwise.
			if (info.count_distance)
			{
				textStar1.text   		= Localization.Get("STAGE_STAR1_DISTANCE").Replace("#",((int)info.GetStarRequirement(0).distance).ToString() + "m");
				textStar2.text   		= Localization.Get("STAGE_STAR2_DISTANCE").Replace("#",((int)info.GetStarRequirement(1).distance).ToString() + "m");
				textStar3.text   		= Localization.Get("STAGE_STAR3_DISTANCE").Replace("#",((int)info.GetStarRequirement(2).distance).ToString() + "m");
			}
			else
			{
				textStar1.text   		= Localization.Get("STAGE_STAR1_PROGRESS" + info.goal_id).Replace("#", ((int)info.GetStarRequirement(0).progress).ToString() + "");
				textStar2.text   		= Localization.Get("STAGE_STAR2_PROGRESS" + info.goal_id).Replace("#", ((int)info.GetStarRequirement(1).progress).ToString() + "");
				textStar3.text   		= Localization.Get("STAGE_STAR3_PROGRESS" + info.goal_id).Replace("#", ((int)info.GetStarRequirement(2).progress).ToString() + "");
			}

			// Parameters are applied again after each text has changed.
			textStageNameParams.ApplyToTextMesh(textStageName,false);
			textStar1Params.ApplyToTextMesh(textStar1,false);
			textStar2Params.ApplyToTextMesh(textStar2,false);
			textStar3Params.ApplyToTextMesh(textStar3,false);
			textDistanceParams.ApplyToTextMesh(textDistance,false);
			textCrashesParams.ApplyToTextMesh(textCrashes,false);
			
			// The record boxes show whether the first and second star requirements are met, using
			// the distance or progress test that matches the stage type.
			if ( info.count_distance ) 
			{
				recordBoxDistance.enabled = info.GetBeatStarRequirement( record, 0 );
				recordBoxCrashes.enabled  = info.GetBeatStarRequirement( record, 1 );
			}
			else
			{
				recordBoxDistance.enabled = info.GetBeatStarProgressRequirement(record, 0 );
				recordBoxCrashes.enabled  = info.GetBeatStarProgressRequirement(record, 1 );				
			}

			// The dim tint and frame 0 are replaced later in the same call by the star block
			// below.
			animStar1.Sprite.color  = new Color(0.2f,0.2f,0.2f,0.7f);
			animStar2.Sprite.color  = new Color(0.2f,0.2f,0.2f,0.7f);
			animStar3.Sprite.color  = new Color(0.2f,0.2f,0.2f,0.7f);
			
			animStar1.SetFrame(0);
			animStar2.SetFrame(0);
			animStar3.SetFrame(0);


			
			// Difficulty 1 to 3 maps to frames 0 to 2; anything else uses frame 0.
			if (info.Difficulty == 1)
			{
				difficulty.SetFrame(0);
			}
			else if ( info.Difficulty == 2)
			{
				difficulty.SetFrame(1);
			}
			else if ( info.Difficulty == 3)	
			{
				difficulty.SetFrame(2);
			}
			else
				difficulty.SetFrame(0);
		}


		{
			// Runs on every call, whether or not the texts were rebuilt: frame 1 for an earned
			// star, frame 0 otherwise, and full colour for all three.
			if ( record.earnedFirstStar )
				animStar1.SetFrame(1);
			else
				animStar1.SetFrame(0);
			
			if ( record.earnedSecondStar )
				animStar2.SetFrame(1);
			else
				animStar2.SetFrame(0);
			
			if ( record.earnedThirdStar )
				animStar3.SetFrame(1);
			else
				animStar3.SetFrame(0);
			
			animStar1.Sprite.color  = Color.white;
			animStar2.Sprite.color  = Color.white;
			animStar3.Sprite.color  = Color.white;
			
		}
	}
	
	/// <summary>
	/// Removes the callback that ShowMenu added, after the base class has hidden the menu.
	/// </summary>
	public override void HideMenu()
	{
		base.HideMenu();

        Localization.RemoveOnLocalizationReloadCallback(OnLocalizationReloaded);
	}
}
