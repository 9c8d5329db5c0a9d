using System.Runtime.InteropServices;
using UnityEngine;


namespace Milenor {
	internal class MilenorFriendsStoreImpl {
		private static bool _IsCreated = false;

		// MARK: Native functions
		[DllImport("__Internal")]
		private static extern void _milenor_friends_store_create(MilenorFriendsStore.RefreshedHandler refreshedHandler);
		
		[DllImport("__Internal")]
		private static extern string _milenor_friends_store_get_friend(string accountId);
		
		[DllImport("__Internal")]
		private static extern string _milenor_friends_store_get_friends(string excludedAccountIds);
		
		[DllImport("__Internal")]
		private static extern string _milenor_friends_store_get_social_network_friends(MilenorSocialNetworkProfile.SocialNetwork socialNetwork, int maxNumber, string excludedUids);
		
		internal static void EnsureStore() {
			if (!_IsCreated) {
				#if UNITY_IOS && !UNITY_EDITOR
				_milenor_friends_store_create(OnRefreshed);
				#else
				Milenor.Debug.LogWarning ("MilenorFriendsStore - EnsureStore - not supported on platform");
				#endif
				_IsCreated = true;
			}
		}

		[MonoPInvokeCallback(typeof(MilenorFriendsStore.RefreshedHandler))]
		private static void OnRefreshed()
		{
			Milenor.Debug.Log("MilenorFriendsStore - OnRefreshed - called");
			
			MilenorFriendsStore.OnRefreshed ();
		}
	}
}

public class MilenorFriendsStore: MonoBehaviour {
	public delegate void RefreshedHandler();

	private static RefreshedHandler _refreshedEvent;
	public static event RefreshedHandler Refreshed
	{
		add
		{
			lock(typeof(MilenorFriendsStore))
			{
				_refreshedEvent += value;
			}
			Milenor.MilenorFriendsStoreImpl.EnsureStore();
		}
		
		remove
		{
			lock(typeof(MilenorFriendsStore))
			{
				_refreshedEvent -= value;
			}
		}
	}


	public static void OnRefreshed()
	{
		Milenor.Debug.Log("MilenorFriendsStore - OnRefreshed - called");

		if (_refreshedEvent != null) {
			_refreshedEvent ();
		}
	}
}
