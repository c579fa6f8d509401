/*
 * At Start, builds a dictionary that maps "freeze", "slowTime" and "haste" to their inspector
 * flags; HeroController reads the freeze and haste entries when the hero touches this object.
 */
using UnityEngine;
using System.Collections;

public class EffectList : MonoBehaviour {
		public IDictionary listEffects;
		public bool isFreezeEnabled;
		public bool isSlowTimeEnabled;
		public bool isHasteEnabled;
		private static float counter;
		
		// Use this for initialization
		void Start () {
			listEffects = new System.Collections.Generic.Dictionary<string, bool>();
			listEffects.Add("freeze", isFreezeEnabled);
			listEffects.Add("slowTime", isSlowTimeEnabled);
			listEffects.Add("haste", isHasteEnabled);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		void OnDestroy() {
		}
}
