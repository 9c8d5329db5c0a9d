/*
 * Stage lifecycle messages for reset, restart from checkpoint, records loaded, selection, finish,
 * music and loading. RestartFromCheckpoint exposes the menu state it was given. StageFinished and
 * NewStageLoaded expose read-only stage data through private setters, and NewStageLoading keeps
 * its stage id privately.
 */
using UnityEngine;

public class StageReset
{
    private StageInfo _info;

    public StageReset(string id)
    {
    }

    public StageInfo Info
    {
        get { return _info; }
        private set { _info = value; }
    }
}


public class RestartFromCheckpoint
{
    /// <summary>
    /// Backing field for State, set once by the constructor through the private setter.
    /// </summary>
    private UIController.MenuState _state;

    public RestartFromCheckpoint(UIController.MenuState state)
    {
        State = state;
    }

    public UIController.MenuState State
    {
        get { return _state; }
        private set { _state = value; }
    }
}


public class StageRecordsLoaded
{
    public StageRecordsLoaded() {}
}

public class StageSelected
{
    public StageSelected() {}
}

public class StageFinishedPlayMusic
{
    public StageFinishedPlayMusic() {}
}

public class StageFinishedToMenu
{
    public StageFinishedToMenu() {}
}

public class StageFinished
{
    /// <summary>
    /// Backing fields for Info and Record, whose setters are private.
    /// </summary>
    private StageInfo _info;
    private Statistics.StageRecord _record;

    public StageFinished(string id)
    {
    }

    public StageInfo Info
    {
        get { return _info; }
        private set { _info = value; }
    }

    public Statistics.StageRecord Record
    {
        get { return _record; }
        private set { _record = value; }
    }
}


public class NewStageLoading
{
    private string _stageId;

    public NewStageLoading(string id)
	{
		_stageId = id;
	}
}

public class NewStageLoaded
{
    private GameObject	_stageRoot;
    private StageInfo	_info;

    public NewStageLoaded(GameObject stageRoot, StageInfo info)
	{
	}

    public StageInfo Info
    {
        get { return _info; }
        private set { _info = value; }
    }
}
