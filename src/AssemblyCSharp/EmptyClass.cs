/*
 * An empty class whose parameterless constructor does nothing.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class EmptyClass
	{
		public EmptyClass()
		{
		}
	}
}
