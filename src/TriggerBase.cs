/*
 * Base for trigger components: a target GameObject and its ITriggerTarget.
 */
using UnityEngine;

public class TriggerBase : MonoBehaviour {
    public GameObject targetObject;

    protected ITriggerTarget target;
    
    protected void GetTargetComponent() {
    }
}
