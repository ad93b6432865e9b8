/*
 * Marker attribute with no data, allowed once on any element and not inherited.
 */
using System;
using System.Linq;

namespace PMAdapterInterface.commands
{
	[AttributeUsage( AttributeTargets.All, Inherited = false, AllowMultiple = false )]
	sealed class CalcModeDependenceAttribute : Attribute
	{
		public CalcModeDependenceAttribute()
		{
		}
	}
}
