/*
 * Plain data class pairing a Button with an EffectType setting.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIEffects
{
    public Button button;
    public EffectType effectType;
}
