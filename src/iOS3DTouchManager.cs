/*
 * Vibration passes the Type value as an int to the native Touch3D function, only on an iPhone
 * player; elsewhere it does nothing.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class iOS3DTouchManager : SingletonMonoBehaviour<iOS3DTouchManager> {
	public enum Type{
		Type1 = 1519,
		Type2 = 1520,
		Type3 = 1521,
	}

	[DllImport("__Internal", EntryPoint = "Touch3D")]
	static extern void Touch3D (int n);

	public void Vibration(Type type)
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			Touch3D ((int)type);
		}
	}
}
