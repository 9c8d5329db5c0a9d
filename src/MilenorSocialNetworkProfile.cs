/*
 * Holds one user's profile on a social network: uid, name, avatar URL, description and which
 * network. The properties are write-only, so values can be set through them but not read back. The
 * second constructor fills them from a Milenor.MilenorLocalData looked up by string keys.
 */
using UnityEngine;

/// <summary>
/// User social network profile class. 
/// </summary>

public class MilenorSocialNetworkProfile
{
	/// <summary>
	/// The explicit numbers match the integers that the data constructor parses from the
	/// "socialNetwork" entry.
	/// </summary>
	public enum SocialNetwork
	{
		Unknown = 0, 
		FacebookNetwork = 1, 
		SinaWeiboNetwork = 2, 
		PlatformNetwork = 3, 
		KakaoTalkNetwork = 4
	}

	private MilenorSocialNetworkProfile.SocialNetwork m_socialNetwork;

	private string m_uid;

	private string m_name;

	private string m_avatarUrl;

	private string m_description;

	public string AvatarUrl
	{
		set
		{
			m_avatarUrl = value;
		}
	}

	public string Description
	{
		set
		{
			m_description = value;
		}
	}

	public string Name
	{
		set
		{
			m_name = value;
		}
	}

	public string UID
	{
		set
		{
			m_uid = value;
		}
	}

	public MilenorSocialNetworkProfile.SocialNetwork UserSocialNetwork
	{
		set
		{
			m_socialNetwork = value;
		}
	}

	public MilenorSocialNetworkProfile()
	{
	}

	public MilenorSocialNetworkProfile(Milenor.MilenorLocalData data)
	{
		UID = data["uid"];
		Name = data["name"];
		AvatarUrl = data["avatarUrl"];
		Description = data["description"];
		// The network arrives as a decimal string; for example, "1" becomes FacebookNetwork. If
		// the entry is null, the field keeps its default, Unknown (0). int.Parse throws on
		// non-numeric text, and a number outside 0 to 4 is still cast without an error.
		string network = data["socialNetwork"];
		if (network != null)
			UserSocialNetwork = (SocialNetwork)int.Parse(network);
	}
}
