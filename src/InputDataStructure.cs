/*
 * Declares two delegate types, one taking a string and one parameterless.
 */
using UnityEngine;

public delegate void TestDelegate(string sampleString);

public delegate void MissedCakeEvent();
