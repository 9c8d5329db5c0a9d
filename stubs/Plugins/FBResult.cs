// Stand-in for the Facebook SDK's FBResult (callback result); the game only names the type.
public class FBResult
{
}
