/// <summary>
/// What a TriggerBase switches on and off.
/// </summary>
public interface ITriggerTarget {
    void TriggerActivate();
    void TriggerDeactivate();
}
