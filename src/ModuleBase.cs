/*
 * Serializable base for module settings, holding an enable flag that defaults to true.
 */
using System;

[Serializable]
public abstract class ModuleBase
{
    public bool _Enabled = true;
}
