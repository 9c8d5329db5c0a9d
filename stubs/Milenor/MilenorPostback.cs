// Stand-in for the Milenor SDK's missing managed part: the postback message (a reward
// notice from the backend) that the game's listeners receive.
using System.Collections.Generic;

public class MilenorPostback
{
    public string placement;
    public Dictionary<string, string> PostbackDictionary;

    public MilenorPostback(string placement, Dictionary<string, string> postbackDictionary)
    {
        this.placement = placement;
        PostbackDictionary = postbackDictionary;
    }
}
