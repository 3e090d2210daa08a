/*
 * Extension method routing any enum value to GenericEnum<Enum>'s description lookup.
 */
using System;
using System.Runtime.CompilerServices;
namespace FenroTia.Resources
{
	public static class EnumExtensions
	{
		public static string GetDescription(this Enum input)
		{
			return GenericEnum<Enum>.GetDescription(input);
		}
	}
}
