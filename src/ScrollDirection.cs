/*
 * Scroll axis enum, marked Serializable so it can be serialized with its containers.
 */
using System;

[Serializable]
public enum ScrollDirection
{
    Horizontal = 0,
    Vertical = 1,
}
