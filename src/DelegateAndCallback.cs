/*
 * Start hands OtherMethod to OtherClass.Callback as a TestDelegate, which calls it with a fixed
 * string, so the string is logged with the OtherMethod prefix.
 */
using UnityEngine;

public class DelegateAndCallback : MonoBehaviour
{
		void Start ()
		{
				OtherClass classReference = new OtherClass ();
				classReference.Callback (OtherMethod);
		}

		public void SomeMethod (string param)
		{
				Debug.Log ("SomeMethod: " + param);
		}
	
		public void OtherMethod (string param)
		{
				Debug.Log ("OtherMethod: " + param);
		}
}

public class OtherClass
{
		public void Callback (TestDelegate method)
		{
				method ("THE WORLD IS AWESOME!");
		}
}
