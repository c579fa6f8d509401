/*
 * On click, passes its own GameObject to the GUIManager found at Start on the object tagged
 * "Panel".
 */
using UnityEngine;

public class GUIButtonController : MonoBehaviour
{
		GUIManager manager;

		void Start ()
		{
				Initialize ();
		}
	
		void Initialize ()
		{
				manager = GameObject.FindGameObjectWithTag ("Panel").GetComponent (typeof(GUIManager)) as GUIManager;
		}
	
		void OnClick ()
		{
				manager.ButtonClicked (gameObject);
		}
}
