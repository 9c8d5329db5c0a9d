/*
 * Holds one score for a level and converts it to and from a string-keyed dictionary.
 * GameScoreFromJSON serializes the dictionary with MiniJSON and reads each field back as a string
 * through JSONObjectHandler. Points are therefore parsed from text, and properties are decoded
 * from a nested JSON string.
 */
using System.Collections.Generic;


using Milenor;

/*===
* Game score object containing account id, level(game scene id), points, properties
===*/
public class MilenorGameScore
{
	private string m_level;
	private string m_accountId;
	private long m_points;
	private Dictionary<string, string> m_properties;
	
	public MilenorGameScore(string level)
	{
		m_level = level;
	}
	
	internal MilenorGameScore() {}

	public Dictionary<string, object> JSONFromGameScore()
	{
		// These keys are the ones GameScoreFromJSON reads back.
		return new Dictionary<string, object> { { "level", m_level }, { "accountId", m_accountId }, { "points", m_points }, { "properties", m_properties } };
	}

	public static MilenorGameScore GameScoreFromJSON(Dictionary<string, object> json)
	{
		var data = new JSONObjectHandler(MiniJSON.Json.Serialize(json));
		var score = new MilenorGameScore(data["level"]);
		score.AccountId = data["accountId"];
		// A null points value is read as "0", giving 0. A value of "42" gives 42L, and text that
		// is not numeric makes long.Parse throw.
		score.Points = long.Parse(data["points"] ?? "0");
		// Properties stay null when this entry is null.
		if (data["properties"] != null)
			score.Properties = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(data["properties"]);
		return score;
	}
	
	public string Level
	{
		set {
			m_level = value;
		}
	}
	
	internal string AccountId
	{
		set
		{
			m_accountId = value;
		}
	}
	
	public Dictionary<string, string> Properties
	{
		set {
			m_properties = value;
		}
	}
	
	public long Points
	{
		set {
			m_points = value;
		}
	}
}
