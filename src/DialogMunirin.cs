using UnityEngine;

/// <summary>
/// The mascot dialog that DialogNetworkConnect holds in munidialog. Nothing opens it or reads it,
/// so it has nothing beyond DialogBase.
/// </summary>
public class DialogMunirin : DialogBase
{
}
