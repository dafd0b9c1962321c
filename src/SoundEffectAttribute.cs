using UnityEngine;

/// <summary>
/// SE指定用のアトリビュート.
/// </summary>
public class SoundEffectAttribute : PropertyAttribute
{
}
