/*
 * Pairs a CommandType with named string parameters; Parameters starts null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Command
{
	public CommandType Type;
	public Dictionary<string, string> Parameters;
}
