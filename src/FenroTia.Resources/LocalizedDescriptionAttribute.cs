/*
 * Attribute whose Description is used as an explicit resource key by GenericEnum, replacing the
 * default EnumType_Member key.
 */
using System;
namespace FenroTia.Resources
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class LocalizedDescriptionAttribute : Attribute
	{
		private string _description;
		public string Description
		{
			get
			{
				return this._description;
			}
		}
		public LocalizedDescriptionAttribute(string description)
		{
			this._description = description;
		}
	}
}
