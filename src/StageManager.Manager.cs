using System.Collections.Generic;

// StageManager: the first manager that woke, the stage catalogue read at start, and the stage teardown.
public partial class StageManager {

    /// <summary>
    /// The first StageManager that woke; null before any has.
    /// </summary>
    public static StageManager Manager {
        get { return _manager; }
    }

    /// <summary>
    /// The stage catalogue is read when the manager starts.
    /// </summary>
    void Start()
    {
        Stages = new Dictionary<string, StageInfo>();
        LoadStages();
    }

    public void DestroyCurrentStage()
    {
        Destroy(_currentStageRoot);
    }
}
