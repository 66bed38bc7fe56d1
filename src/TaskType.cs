/*
 * Task kinds numbered One to Four after a zero None value.
 */
using UnityEngine;

//////////////////任务类型枚举////////////////
public enum TaskType
{
    None = 0,             //占位符
    One = 1,
    Two = 2,
    Three = 3,
    Four = 4,
}
