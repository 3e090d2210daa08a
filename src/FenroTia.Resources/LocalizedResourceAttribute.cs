/*
 * Names the resource type whose ResourceManager GenericEnum queries for an enum's localized member
 * descriptions.
 */
using System;
namespace FenroTia.Resources
{
	[AttributeUsage(AttributeTargets.Enum, AllowMultiple = false)]
	public sealed class LocalizedResourceAttribute : Attribute
	{
		private Type _type;
		public Type Type
		{
			get
			{
				return this._type;
			}
		}
		public LocalizedResourceAttribute(Type type)
		{
			this._type = type;
		}
	}
}
