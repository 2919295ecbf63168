using UnityEngine;

/// <summary>
/// The Interphase player's ledge checker: the same catch and climb, read through caught.
/// </summary>
[AddComponentMenu("Scripts/ACT I/Interphase/Environment/LedgeCheckerInterphaseI")]
public class LedgeCheckerInterphaseI : LedgeChecker {

    public static bool caught { get { return grabbedLedge; } }
}
