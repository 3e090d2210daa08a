/*
 * Pairs an enum value with its display name, recomputed on every read.
 */
using FenroTia.Resources;
using System;
using System.Runtime.CompilerServices;
namespace FenroTia.Resources
{
	public class NameValuePair
	{
		public Enum Value
		{
			get;
			set;
		}
		public string Name
		{
			get
			{
				return this.Value.GetDescription();
			}
		}
	}
}
