/// <summary>
/// Three empty message classes; each is told apart from the others only by its type when
/// dispatched.
/// </summary>
public class PlaneStartsFlying
{
    public PlaneStartsFlying() {}
}

public class PlaneStopOnCheckpoint
{
    public PlaneStopOnCheckpoint() {}
}

public class PlaneAccelerate
{
    public PlaneAccelerate() {}
}
