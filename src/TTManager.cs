/*
 * A subclass that overrides nothing, so it keeps every SdkManager default.
 */
using UnityEngine;

public class TTManager : SdkManager
{
}
