/*
 * Kinds of purchase prompt dialog: insufficient funds or purchase rights.
 */
using UnityEngine;

//////////////////////////////////购买物品，提示增加对话框种类///////////////////////////////////
public enum DialogType
{
    Underfunded,     //余额不足
    PurchaseRights,  //购买权限
}
