using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class MilenorAgeGenderQuery: MonoBehaviour {
	public delegate void CompletedHandler(int age, string dob, string gender);
	public delegate void CancelledHandler();

	private delegate void UnmanagedCompletedHandler(int age, string dob, string gender, IntPtr onCompletedPtr, IntPtr onCancelledPtr);
	private delegate void UnmanagedCancelledHandler(IntPtr onCompletedPtr, IntPtr onCancelledPtr);

	#if UNITY_IOS && !UNITY_EDITOR

	[DllImport("__Internal")]
	private static extern void _milenor_age_gender_query_show(bool cancellable, string titleText, IntPtr onCompleted, IntPtr onCancelled);
	
	[DllImport("__Internal")]
	private static extern void _milenor_age_gender_query_set_callbacks(UnmanagedCompletedHandler completedHandler, UnmanagedCancelledHandler cancelledHandler);
	
	#endif
	
	public static void Show(bool cancellable, string titleText, CompletedHandler onCompleted, CancelledHandler onCancelled){
		#if UNITY_IOS && !UNITY_EDITOR
		_milenor_age_gender_query_set_callbacks (OnCompleted, OnCancelled);
		_milenor_age_gender_query_show (cancellable, titleText, (IntPtr)GCHandle.Alloc (onCompleted), (IntPtr)GCHandle.Alloc (onCancelled));
		#endif
	}
	
	#if UNITY_IOS && !UNITY_EDITOR
	private static void _FreeGCHandleForPtr(IntPtr ptrToBeFreed){
		if (ptrToBeFreed != IntPtr.Zero) {
			GCHandle handle = (GCHandle) ptrToBeFreed;
			handle.Free ();
		}
	}
	#endif

	[MonoPInvokeCallback(typeof(UnmanagedCompletedHandler))]
	private static void OnCompleted (int age, string dob, string gender, IntPtr onCompletedPtr, IntPtr onCancelledPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		if (onCompletedPtr != IntPtr.Zero) {
			GCHandle onCompletedHandle = (GCHandle) onCompletedPtr;
			if (onCompletedHandle.Target != null) {
				((CompletedHandler) onCompletedHandle.Target) (age, dob, gender);
			}
		}
		
		_FreeGCHandleForPtr(onCompletedPtr);
		_FreeGCHandleForPtr(onCancelledPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedCancelledHandler))]
	private static void OnCancelled (IntPtr onCompletedPtr, IntPtr onCancelledPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		if (onCancelledPtr != IntPtr.Zero) {
			GCHandle onCancelledHandle = (GCHandle) onCancelledPtr;
			if (onCancelledHandle.Target != null) {
				((CancelledHandler) onCancelledHandle.Target) ();
			}
		}
		
		_FreeGCHandleForPtr(onCompletedPtr);
		_FreeGCHandleForPtr(onCancelledPtr);
		#endif
	}

	void Awake () {
		DontDestroyOnLoad (transform.gameObject);
	}
}
