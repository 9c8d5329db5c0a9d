/*
 * SetScore stores a leaderboard score, sets this sprite to the background at index pack, which
 * must be valid for randomBackgrounds, and requests the avatar by URL. The success callback shows
 * the score's Avatar sprite.
 */
using UnityEngine;

public class SocialAvatar : MonoBehaviour {

	public SpriteRenderer avatarRenderer;
	public SpriteRenderer background;
	public Sprite[] randomBackgrounds;
	private Leaderboards.LeaderboardScore score;
	private bool avatarFethed=false;

	// Use this for initialization
	void Start () {
	    
	}

	public void SetScore(Leaderboards.LeaderboardScore s, int pack)
	{
		score = s;
		avatarFethed = false;
		GetComponent<SpriteRenderer>().sprite = randomBackgrounds[pack];
		MilenorUser.GetAvatar(score.AvatarUrl, OnAvatarFetched, OnAvatarError);
	}

	private void OnAvatarFetched(string data)
	{
		avatarRenderer.sprite = score.Avatar;
		
		avatarFethed = true;
		
		if(Debug.isDebugBuild)
			Debug.Log ("Avatar fetched at Stats for id = '"+score.UserID+"'");
	}

	private void OnAvatarError( int error, string data)
	{
		if(Debug.isDebugBuild)
			Debug.LogError("Can't Fetch Avatar at Stats for id = '"+score.UserID+"'\n"+"     ERROR = "+error);
		
		// Marked done on error as well as on success, so the flag means the request finished, not
		// that an avatar arrived.
		avatarFethed = true;

	}

}
