/*
 * On Start, fetches the shared BubbleSignal from the default injector, authenticates the local
 * social user, and dispatches a LoginEvent with the user's id when authentication succeeds.
 */
using UnityEngine;
using RENROREX.Signals;

public class GameCenter : MonoBehaviour {

    private BubbleSignal _signal;

    public GameCenter Instance { get; private set; }

	// Use this for initialization
	void Start () {
		_signal = RENROREX.Misc.DefaultInjections.injector.GetInstance<BubbleSignal>();
		Social.Active.localUser.Authenticate(success => {
			if (success)
				_signal.Dispatch(new LoginEvent { user = new LoginEvent.UserInfo { id = Social.Active.localUser.id } });
		});
	}
}
