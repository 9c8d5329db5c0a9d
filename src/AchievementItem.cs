/*
 * Fills one row of the achievements list from an Achievement object. SetAchievement stores the
 * achievement and attaches a shared text post-processor to the description and status locale
 * components. It moves the group-status text when the achievement has no group, and writes the
 * target and current values into the texts and the progress bar. For an achieved but unclaimed
 * achievement it spawns trophy particles, and it also dispatches a notification event to the
 * parent when the achievement belongs to a group. The post-processor puts the target value in
 * place of "%d", unless a static table pairs the active locale key with that same target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AchievementItem : MonoBehaviour {

	public TextMesh description;
	public TextMesh status;
    public TextMesh groupStatus;

    public TextMeshLocale descriptionLocale;
    public TextMeshLocale statusLocale;
    public TextMeshLocale groupStatusLocale;

	public SpriteRenderer bg;
	
	public UnityEngine.GameObject claimRewardButton;
	
	public CoinProgressBar progressBar;
	public GameObject progressBg;
	
	public tk2dSprite trophy;
	public Sprite completedSprite;

    private RENROREX.Achievements.Achievement _achievement;
    private RENROREX.Signals.BubbleSignal _signal;
    private RENROREX.Achievements.AchievementGroup achievementGroup;
    private TextMeshLocale.PostProcessFormattedTextDelegate postProcessText;
    /// <summary>
    /// Static, so all rows share it. Keyed by locale key: when the stored number equals the
    /// achievement's target, the localized text is returned untouched.
    /// </summary>
    private static Dictionary<string, int> fixedTargetTexts = new Dictionary<string, int>();

	// SetAchievement runs right after Instantiate, before Start, so the signal is taken on Awake.
	void Awake () {
		_signal = RENROREX.Misc.DefaultInjections.injector.GetInstance<RENROREX.Signals.BubbleSignal>();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	public void SetAchievement(RENROREX.Achievements.Achievement a) {
        _achievement = a;

        AttachLocaleDelegates();

        // Configure layout
        if (_achievement.Group == null) {
            // Uses += on scale and position, so each SetAchievement call on the same ungrouped row
            // widens the text by another 0.1 and shifts it another 0.70 to the left.
            groupStatus.transform.localScale += new Vector3(0.1f, 0, 0);
            groupStatus.transform.localPosition += new Vector3(-0.70f, 0, 0);
        }
     
        status.text = _achievement.targetValue.ToString();
        groupStatus.text = _achievement.currentValue.ToString();
        
        // The bar gets the target as its maximum and the current value as its amount, e.g. 3 of
        // 10.
        progressBar.MaxClip = _achievement.targetValue;
        progressBar.Amount = _achievement.currentValue;

        // If group achievement achieved and reward not collected, show notification dot
        if(_achievement.Group != null && _achievement.Achieved && !_achievement.RewardCollected) {
            // Achieved grouped achievements whose reward is still unclaimed flag the parent object
            // with a notification dot.
            _signal.Dispatch(new GUINavigation.NotificationEvent(GUINavigation.NotificationEvent.Type.AchievementGroup, this.transform.parent.gameObject, true));
        }
	
        // Show particles
        if(_achievement.Achieved && !_achievement.RewardCollected) {
    	   // Runs on every SetAchievement call for an achieved, unclaimed entry, so rebuilding the
    	   // list spawns the particles again.
    	   GUIHelpers.CreateParticles(trophy.gameObject, Vector3.zero, 50f);
        }
    }

    public void AttachLocaleDelegates() {

        // Built once per row and reused. It reads _achievement when it runs, so it always formats
        // against the achievement set most recently.
        if (postProcessText == null)
        {
            postProcessText = (text) => {

                // Achieved entries take their key from the status locale and the rest from the
                // description locale.
                string localeKey = _achievement.Achieved ? statusLocale.requestedLocale : descriptionLocale.requestedLocale;

                if(fixedTargetTexts.ContainsKey(localeKey))
                {
                    if(fixedTargetTexts[localeKey] == _achievement.targetValue) {
                        return text;
                    }
                }
                
                // For example, target 10 turns "Fly %d km" into "Fly 10 km". targetValue is a
                // float, so a target of 2.5 prints as "2.5".
                return text.Replace("%d", _achievement.targetValue.ToString());
            };
        }

        // Both locale components get the same delegate instance.
        descriptionLocale.onPostProcessFormattedText = postProcessText;
        statusLocale.onPostProcessFormattedText = postProcessText;
    }
}
