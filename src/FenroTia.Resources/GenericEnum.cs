/*
 * Resolves display text for an enum value in three steps: the member's DescriptionAttribute, then
 * a resource string found through the enum's LocalizedResourceAttribute, then an empty string.
 * Null input returns null, and a non-enum value throws ArgumentException before any lookup.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
namespace FenroTia.Resources
{
	public class GenericEnum<T>
	{
		public static string GetDescription(T input)
		{
			if (input == null)
			{
				return null;
			}
			GenericEnum<T>.CheckForEnum(input);
			string description = GenericEnum<T>.RetrieveDescription(input);
			if (description == null)
			{
				description = GenericEnum<T>.RetrieveLocalizedDescription(input);
				if (description == null)
				{
					description = "";
				}
			}
			return description;
		}
		private static void CheckForEnum(T input)
		{
			Type type = input.GetType();
			if (!type.IsEnum)
			{
				throw new ArgumentException("Invalid input type: the input type should be an enum", "input");
			}
		}
		private static string RetrieveDescription(T input)
		{
			Type type = input.GetType();
			// Flag combinations or undefined values stringify to something like "A, B" or a
			// number, which matches no member. The lookup then returns null.
			MemberInfo[] member = type.GetMember(input.ToString());
			if (member != null && 0 < member.Length)
			{
				object[] customAttributes = member[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (customAttributes != null && 0 < customAttributes.Length)
				{
					return ((DescriptionAttribute)customAttributes[0]).Description;
				}
			}
			return null;
		}
		public static string RetrieveLocalizedDescription(T input)
		{
			Type type = input.GetType();
			// Without LocalizedResourceAttribute on the enum, there is no resource to query, so
			// null is returned.
			object[] customAttributes = type.GetCustomAttributes(typeof(LocalizedResourceAttribute), false);
			if (customAttributes != null && 0 < customAttributes.Length)
			{
				Type resourceType = ((LocalizedResourceAttribute)customAttributes[0]).Type;
				string resourceKey = input.ToString();
				MemberInfo[] member = type.GetMember(input.ToString());
				if (member != null && 0 < member.Length)
				{
					object[] descriptionAttributes = member[0].GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
					if (descriptionAttributes != null && 0 < descriptionAttributes.Length)
					{
						resourceKey = ((LocalizedDescriptionAttribute)descriptionAttributes[0]).Description;
					}
					else
					{
						// Default key: member Initializing of an enum named LedStatus gives
						// "LedStatus_Initializing".
						resourceKey = type.Name + "_" + member[0].Name;
					}
				}
				// A missing key yields null here, so GetDescription falls back to "".
				return new ResourceManager(resourceType).GetString(resourceKey);
			}
			return null;
		}
	}
}
