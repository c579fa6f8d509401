using UnityEngine;
using System.Runtime.InteropServices;
	public class UIBinding
	{
#if UNITY_IPHONE
		[DllImport("__Internal")]
		static extern void _activateUIWithController(string controllerName);
		[DllImport("__Internal")]
		static extern void _setHP(int count);
		[DllImport("__Internal")]
		static extern void _setMP(int count);
		[DllImport("__Internal")]
		static extern void _setCombo(int count);
		[DllImport("__Internal")]
		static extern void _deactivateUI();
		[DllImport("__Internal")]
		static extern void _setCake(int cake);
		[DllImport("__Internal")]
		static extern void _setCoin(int coin);
		[DllImport("__Internal")]
		static extern void _setTotalTimePlayed(float sec);
		[DllImport("__Internal")]
		static extern void _setStageCleared(string stage);
#endif

		public static void activateUIWithController(string controllerName)
        {
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
#if UNITY_IPHONE
				_activateUIWithController(controllerName);
#endif
			}
		}

		public static void setHP(int count)
        {
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
#if UNITY_IPHONE
				_setHP(count);
#endif
			}
		}

		public static void setMP(int count)
        {
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
#if UNITY_IPHONE
				_setMP(count);
#endif
			}
		}

		public static void setCombo(int count)
        {
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
#if UNITY_IPHONE
				_setCombo(count);
#endif
			}
		}

		public static void deactivateUI() 
		{
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
#if UNITY_IPHONE
				_deactivateUI();
#endif
			}
		}
		
		public static void setCake(int cake)
		{
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
				#if UNITY_IPHONE
				_setCake(cake);
				#endif
			}
		}

		public static void setCoin(int coin)
		{
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
				#if UNITY_IPHONE
				_setCoin(coin);
				#endif
			}
		}

		public static void setTotalTimePlayed(float sec)
		{
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
				#if UNITY_IPHONE
				_setTotalTimePlayed(sec);
				#endif
			}
		}
		
		public static void setStageCleared(string stage)
		{
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
				#if UNITY_IPHONE
				_setStageCleared(stage);
				#endif
			}
		}
	}
