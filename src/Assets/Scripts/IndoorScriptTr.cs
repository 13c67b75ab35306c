/*
 * Serializable subclass of IndoorScript that adds no members of its own.
 */
using System;

[Serializable]
public class IndoorScriptTr : IndoorScript {
}
