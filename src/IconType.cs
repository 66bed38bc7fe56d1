/*
 * Ordinal labels None through Eleven for unlockable icons.
 */
using UnityEngine;
////////////////////////////解锁操作///////////////////////////
public enum IconType
{
    None,
    One,
    Two,
    Three,
    Four,
    Five,
    Six,
    Seven,
    Eight,
    Nine,
    Ten,
    Eleven
}
